using System;
using SolroRel.Abilities.TileEffects;
using UnityEngine;

namespace SolroRel.Assets
{
	/**
	 * The RuntimeAssetLoader loads prefabs from Resources at runtime and
	 * returns an instantiated copy, falling back to a default prefab when loading fails.
	 **/
	public static class RuntimeAssetLoader
	{
		/// <summary>
		/// Returns a unit graphics prefab from the heroName specified.
		/// </summary>
		/// <param name="heroName">The name of the hero - for example, "Numbuh1".</param>
		public static GameObject GetHeroGraphics(string heroName)
		{
			// The hero name is used verbatim as the last path segment under Resources, so it must
			// match the prefab's file name.
			return GetUnitGraphics("Units/Heroes/"+heroName);
		}
		
		public static GameObject GetMonsterGraphics(string monsterName)
		{
			return GetUnitGraphics("Units/Monsters/"+monsterName);
		}
		
		/// <summary>
		/// Returns a new instance on every call; the caller owns it and must destroy it.
		/// </summary>
		static GameObject GetUnitGraphics(string path)
		{
			GameObject graphicsPrefab = null;

			try
			{
				// A missing or non-GameObject asset yields null here, and Instantiate then throws,
				// which sends control to the fallback.
				graphicsPrefab = UnityEngine.Resources.Load(path) as GameObject;
				return UnityEngine.Object.Instantiate(graphicsPrefab);
			}
			catch (Exception ex)
			{
				Debug.LogError(string.Format("Failed to Get Unit Graphics at path {0} (Exeception type {1})", path, ex.GetType()));
				graphicsPrefab = Resources.Load("Units/Monsters/Ironscales") as GameObject;
				// If the fallback prefab is also missing, this Instantiate throws to the caller.
				return UnityEngine.Object.Instantiate(graphicsPrefab);
			}
		}

		/// <summary>
		/// Gets the prefab for a Tile Effect based on ID.
		/// </summary>
		/// <param name="tileEffectID">The ID of the Tile Effect to be returned.</param>
		/// <returns>The prefab for the Tile Effect.</returns>
		public static GameObject GetTileEffectPrefab(TileEffectID tileEffectID)
		{
			// The enum member name is the resource file name, so renaming a TileEffectID member
			// also requires renaming its prefab.
			string tileEffectName = tileEffectID.ToString();
			return LoadPrefabAtPath("Tile Effect Prefabs/"+tileEffectName);
		}
		
		static GameObject LoadPrefabAtPath(string path)
		{
			GameObject loadedPrefab = null;
			
			try
			{
				loadedPrefab = UnityEngine.Resources.Load(path) as GameObject;
				return UnityEngine.Object.Instantiate(loadedPrefab);
			}
			catch (Exception ex)
			{
				Debug.LogError(string.Format("Failed to load prefab at path {0} (Exeception type {1})", path, ex.GetType()));
				loadedPrefab = Resources.Load("Cube") as GameObject;
				return UnityEngine.Object.Instantiate(loadedPrefab);
			}
		}
	}
}
