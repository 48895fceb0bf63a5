/*
 * One portrait sprite per expression, plus a shadow sprite, for a character.
 */
using UnityEngine;

namespace CharacterData
{
    public interface ICharacterPortraits
    {
        Sprite Angry { get; }
        Sprite Happy { get; }
        Sprite Neutral { get; }
        Sprite Sad { get; }
        Sprite Shadow { get; }
        Sprite Surprise { get; }
    }
}
