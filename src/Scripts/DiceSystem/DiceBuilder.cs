/*
 * Instantiates physical dice from dice data. CreateDice builds one die per entry: it picks a
 * prefab by face count and a texture by face count and allegiance, parents the die here, and
 * passes the data and texture to its ActionDiceScript. The dice are returned inactive. Only 2, 4,
 * 6, 8 and 10 faces are supported; any other count logs a warning and that entry is skipped, so
 * the result can be shorter than the input.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolroRel.DiceSystem
{
	public class DiceBuilder : MonoBehaviour
	{
		[Header("Dice Prefabs")]
		[SerializeField]
		public GameObject _d2Prefab;

		[SerializeField]
		public GameObject _d4Prefab;

		[SerializeField]
		public GameObject _d6Prefab;

		[SerializeField]
		public GameObject _d8Prefab;

		[SerializeField]
		public GameObject _d10Prefab;


		[Header("Textures")]
		[SerializeField]
		private Texture2D _d2Good;
		[SerializeField]
		private Texture2D _d2Bad;

		[SerializeField]
		private Texture2D _d4Good;
		[SerializeField]
		private Texture2D _d4Bad;

		[SerializeField]
		private Texture2D _d6Good;
		[SerializeField]
		private Texture2D _d6Bad;

		[SerializeField]
		private Texture2D _d8Good;
		[SerializeField]
		private Texture2D _d8Bad;

		[SerializeField]
		private Texture2D _d10Good;
		[SerializeField]
		private Texture2D _d10Bad;


		private void Awake()
		{
			useGUILayout = false;
		}

		public List<ActionDiceScript> CreateDice(List<IActionDiceData> diceData)
		{
			List<ActionDiceScript> builtDice = new List<ActionDiceScript>();

			for(int i = 0; i < diceData.Count; i++)
			{
				ActionDiceScript actionDice = CreateActionDice(diceData[i]);
				// An unsupported face count yields null, and that die is left out instead of
				// failing the whole batch.
				if(actionDice == null)
				{
					continue;
				}

				actionDice.gameObject.SetActive(false);

				builtDice.Add(actionDice);
			}

			return builtDice;
		}

		private ActionDiceScript CreateActionDice(IActionDiceData data)
		{
			// The face count is the side count, so six faces produce a d6.
			int totalSides = data.Faces.Length;
			Allegiance allegiance = data.Allegiance;

			GameObject diceObject = CreateDiceObject(totalSides);

			if(diceObject == null)
			{
				return null;
			}
			// Every built die is parented under this builder's transform.
			diceObject.transform.parent = this.transform;

			Texture2D texture = GetDiceTexture(totalSides, allegiance);

			// Each prefab must carry an ActionDiceScript, because the component is used without a
			// null check.
			ActionDiceScript actionDice = diceObject.GetComponent<ActionDiceScript>();
			actionDice.Setup(data, texture);

			return actionDice;
		}

		private GameObject CreateDiceObject(int numberOfSides)
		{
			switch(numberOfSides)
			{
			case 2:
				return Instantiate(_d2Prefab, Vector3.zero, Quaternion.identity) as GameObject;

			case 4:
				return Instantiate(_d4Prefab, Vector3.zero, Quaternion.identity) as GameObject;

			case 6:
				return Instantiate(_d6Prefab, Vector3.zero, Quaternion.identity) as GameObject;

			case 8:
				return Instantiate(_d8Prefab, Vector3.zero, Quaternion.identity) as GameObject;

			case 10:
				return Instantiate(_d10Prefab, Vector3.zero, Quaternion.identity) as GameObject;

			default:
				Debug.LogWarning(string.Format("Warning! DiceBuilder.CreateActionDice CANNOT create dice with {0} sides! returning null", numberOfSides));
				return null;
			}
		}

		private Texture2D GetDiceTexture(int numberOfSides, Allegiance allegiance)
		{
			switch(numberOfSides)
			{
			case 2:
				// Only Heroes get the good texture. Every other allegiance, None included, gets
				// the bad one.
				return allegiance == Allegiance.Heroes ? _d2Good : _d2Bad;

			case 4:
				return allegiance == Allegiance.Heroes ? _d4Good : _d4Bad;

			case 6:
				return allegiance == Allegiance.Heroes ? _d6Good : _d6Bad;

			case 8:
				return allegiance == Allegiance.Heroes ? _d8Good : _d8Bad;

			case 10:
				return allegiance == Allegiance.Heroes ? _d10Good : _d10Bad;

			default:
				// This branch is not reached from CreateActionDice, which has already returned for
				// unsupported counts.
				Debug.LogWarning(string.Format("Warning! DiceBuilder.GetDiceTexture CANNOT return a texture for dice with {0} sides! returning null", numberOfSides));
				return null;
			}
		}
	}
}
