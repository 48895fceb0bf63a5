using System.Collections.Generic;
using System.Linq;
using CharacterData.Hero;
using SolroRel.Adventures;
using UnityEngine;

namespace SolroRel.Tutorials
{
	/// <summary>
	/// Present in a tutorial tile's scene. It keeps the tutorials that are running, the last one taking the player's
	/// input first; it can give the tile its own heroes and sets what the player may do once the encounter ends.
	/// </summary>
	public class TutorialController : MonoBehaviour
	{
		[SerializeField][Header("Encounter")]
		private List<HeroUnitData>	_tutorialHeroes = new List<HeroUnitData>();
		[SerializeField]
		private bool				_skipEncounterEndPhase;
		[SerializeField]
		private bool				_allowNavigationToGuildhall;

		private List<TutorialScript> _activeTutorials = new List<TutorialScript>();

		private static TutorialController _instance;
		public static TutorialController Instance { get { return _instance; } }

		public TutorialScript ActiveTutorial { get { return _activeTutorials.LastOrDefault(); } }
		public List<GameHeroData> TutorialHeroes { get { return _tutorialHeroes.Select(hero => new GameHeroData(hero)).ToList(); } }
		public bool SkipEncounterEndPhase { get { return _skipEncounterEndPhase; } }
		public bool AllowNavigationToGuildhall { get { return _allowNavigationToGuildhall; } }

		private void Awake()
		{
			_instance = this;
		}

		public void AddActiveTutorial(TutorialScript tutorial)
		{
			if (!_activeTutorials.Contains(tutorial))
				_activeTutorials.Add(tutorial);
		}

		public void RemoveActiveTutorial(TutorialScript tutorial)
		{
			_activeTutorials.Remove(tutorial);
		}

		private void OnDestroy()
		{
			_instance = null;
		}
	}
}
