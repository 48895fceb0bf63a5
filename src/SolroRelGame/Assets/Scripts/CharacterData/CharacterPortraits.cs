/*
 * Serializable set of six portrait sprites for a character: five expressions plus a shadow
 * portrait. Each sprite can be read and replaced through its own property and is exposed to other
 * code through ICharacterPortraits.
 */
using System;
using UnityEngine;

namespace CharacterData
{
    [Serializable]
    public class CharacterPortraits : ICharacterPortraits
    {
        [SerializeField]
        private Sprite _angryPortrait;
        [SerializeField]
        private Sprite _happyPortrait;
        [SerializeField]
        private Sprite _neutralPortrait;
        [SerializeField]
        private Sprite _sadPortrait;
        [SerializeField]
        private Sprite _shadowPortrait;
        [SerializeField]
        private Sprite _surprisePortrait;

        /// <summary>
        /// Each property reads or writes its field directly; an unassigned slot returns null.
        /// </summary>
        public Sprite Angry
        {
            get { return _angryPortrait; }
            set { _angryPortrait = value; }
        }
        public Sprite Happy
        {
            get { return _happyPortrait; }
            set { _happyPortrait = value; }
        }
        public Sprite Neutral
        {
            get { return _neutralPortrait; }
            set { _neutralPortrait = value; }
        }
        public Sprite Sad
        {
            get { return _sadPortrait; }
            set { _sadPortrait = value; }
        }
        /// <summary>
        /// The shadow portrait is a separate slot with no matching entry in ActorData's emotion
        /// sprites.
        /// </summary>
        public Sprite Shadow
        {
            get { return _shadowPortrait; }
            set { _shadowPortrait = value; }
        }
        public Sprite Surprise
        {
            get { return _surprisePortrait; }
            set { _surprisePortrait = value; }
        }

    }

}
