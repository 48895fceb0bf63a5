/*
 * Objective settings are authored in the Inspector and packed into a TileObjectiveData snapshot.
 * ExecuteInEditMode makes Awake run in the editor as well as in play. GetTileObjectiveData reads
 * the serialized fields through their properties. It turns subsequent objective references into
 * their names and skips any null entries.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace SolroRel.TileObjectives
{
	[ExecuteInEditMode]
	public class TileObjectiveScript : MonoBehaviour
	{
		[SerializeField] protected string objectiveName = string.Empty;
		[SerializeField] protected Allegiance objectiveOwner = Allegiance.Heroes;
		[SerializeField] [HideInInspector] private Allegiance _lastObjectiveOwner;
		
		[SerializeField] protected ObjectiveRequirementData objectiveRequirement;
		[SerializeField] protected bool hidden;
		[SerializeField] protected bool activeAtStart;
		[SerializeField] protected bool resetOnCompletion;
		[SerializeField] protected bool optionalTag;
		/// <summary>
		/// These are references to other objective components. The snapshot stores only their
		/// names.
		/// </summary>
		[SerializeField] protected List<TileObjectiveScript> subsequentObjectives = new List<TileObjectiveScript>();
		
		[SerializeField] private HeroUnlocksData _heroUnlocksData;
		[SerializeField] private Loot.LootItemData[] _lootRewards = new Loot.LootItemData[0];
		[SerializeField] protected VictoryState victoryState;		
		[SerializeField] protected UnityEngine.Events.UnityEvent triggerOnComplete;

		public string ObjectiveName { get { return objectiveName; } }
		public Allegiance ObjectiveOwner { get { return objectiveOwner; } }
		public ObjectiveRequirementData ObjectiveRequirement { get { return objectiveRequirement; } }

		public bool Hidden { get { return hidden; } }
		public bool ActiveAtStart { get { return activeAtStart; } }
		public bool ResetOnCompletion { get { return resetOnCompletion; } }
		public bool OptionalTag { get { return optionalTag; } }
		public List<TileObjectiveScript> SubsequentObjectives { get { return subsequentObjectives; } }

		public HeroUnlocksData HeroUnlocksData { get { return _heroUnlocksData; } }
		public Loot.LootItemData[] LootRewards { get { return _lootRewards; } }
		public VictoryState VictoryState { get { return victoryState; } }
		public UnityEngine.Events.UnityEvent TriggerOnComplete { get { return triggerOnComplete; } }

		private void Awake()
		{
			useGUILayout = false;
		}

		public TileObjectiveData GetTileObjectiveData()
		{
			// Null entries are skipped before the names are taken. For example, [A, null, B]
			// becomes A's and B's objective names, in that order.
			return new TileObjectiveData(ObjectiveName, ObjectiveRequirement,
			                             Hidden, ActiveAtStart, ResetOnCompletion, OptionalTag,
			                             SubsequentObjectives.Where(item => item != null).Select(item => item.ObjectiveName).ToList(),
			                             HeroUnlocksData, LootRewards, VictoryState, TriggerOnComplete);
		}
	}
}
