/*
 * Story actor asset, creatable from the asset menu, that maps each ActorEmotion to a sprite and
 * can link to a hero summary. Both the actor name and the link have getters only, so their values
 * come from the serialized asset.
 */
using UnityEngine;

namespace SolroRel.Story
{
    [CreateAssetMenu(fileName = "New Actor Data", menuName = "GARRALIA/Actor Data")]
    public class ActorData : ScriptableObject
    {
        #region Member Variables
        [Header("Actor Sprites")]
        [SerializeField]
        private Sprite _neutral;
        [SerializeField]
        private Sprite _angry;
        [SerializeField]
        private Sprite _happy;
        [SerializeField]
        private Sprite _sad;
        [SerializeField]
        private Sprite _surprized;

        [Header("Linked Hero Data")]
        [SerializeField]
        private CharacterData.Hero.HeroSummaryData _linkedSummaryData;

        /// <summary>
        /// The name defaults to "None" for assets where it was never set.
        /// </summary>
        [SerializeField]
        [Header("Actor ID")]
        private string _actorName = "None";
        #endregion

        public string ActorName
        {
            get { return _actorName; }
        }
        public CharacterData.Hero.HeroSummaryData LinkedSummaryData
        {
            get { return _linkedSummaryData; }
        }

        /// <summary>
        /// Returns the sprite assigned to the given emotion, which is null if that slot was left
        /// empty. A value outside the five handled emotions logs a warning naming this asset and
        /// the emotion, and also returns null.
        /// </summary>
        public Sprite GetEmotionSprite(ActorEmotion emotion)
        {
            switch (emotion)
            {
                case ActorEmotion.Neutral:
                    return _neutral;
               case ActorEmotion.Angry:
                    return _angry;
                case ActorEmotion.Happy:
                    return _happy;
                case ActorEmotion.Sad:
                    return _sad;
                case ActorEmotion.Surprized:
                    return _surprized;
                default:
                    Debug.LogWarning(string.Format("{0} could not return a sprite for emotion {1}", this.name, emotion));
                    return null;
            }

        }

    }
}
