/*
 * Pops a sprite bubble above a unit and removes it after a set time. Both static CreateThought
 * overloads go through the one scene instance set in Awake, so that instance must exist first. The
 * sprite comes from IconManager for a dice face or from the emote array for an icon type, then the
 * ShowThought coroutine places and times the bubble.
 */
using System.Collections;
using SolroRel.UI;
using UnityEngine;

namespace SolroRel.ThoughtBubbles
{
    /// <summary>
    /// Pops a thought bubble over a unit for a moment: an emote, or the face of the action die it was just given.
    /// </summary>
    public class ThoughtBubbleController : MonoBehaviour
    {
        [Header("Thought Bubble Prefab")]
        [SerializeField]
        private GameObject _thoughtBubblePrefab;

        // Child of the prefab that shows the icon
        [SerializeField]
        private string _iconChildName = "Icon";

        [Header("Emote Sprites (one per ThoughtIconType, in order)")]
        [SerializeField]
        private Sprite[] _emoteSprites = new Sprite[0];

        [Header("Placement and Timing")]
        [SerializeField]
        private float _heightAboveTarget = 2.2f;
        [SerializeField]
        private float _diceThoughtDuration = 1.8f;

        private static ThoughtBubbleController _instance = null;

        private void Awake()
        {
            _instance = this;
            useGUILayout = false;
        }

        public static void CreateThought(ActionDiceFace diceFace, GameObject target)
        {
            _instance.StartCoroutine(_instance.ShowThought(IconManager.GetSprite(diceFace), target, _instance._diceThoughtDuration, 0f));
        }

        public static void CreateThought(ThoughtIconType iconType, GameObject target, float duration, float delay)
        {
            // The enum's integer value indexes the array, so the sprites must follow
            // ThoughtIconType's order.
            _instance.StartCoroutine(_instance.ShowThought(_instance._emoteSprites[(int)iconType], target, duration, delay));
        }

        private IEnumerator ShowThought(Sprite iconSprite, GameObject target, float duration, float delay)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            // Unity's bool check is false for a destroyed object, so a unit removed during the
            // delay gets no bubble.
            if (!target)
            {
                yield break;
            }

            GameObject bubble = Instantiate(_thoughtBubblePrefab);
            // With worldPositionStays false, the local offset is measured from the target, and the
            // bubble follows the unit.
            bubble.transform.SetParent(target.transform, false);
            bubble.transform.localPosition = Vector3.up * _heightAboveTarget;

            SpriteRenderer icon = bubble.transform.Find(_iconChildName).GetComponent<SpriteRenderer>();
            icon.sprite = iconSprite;

            // Destroys the bubble after duration seconds.
            Destroy(bubble, duration);
        }

        private void OnDestroy()
        {
            _instance = null;
        }
    }
}
