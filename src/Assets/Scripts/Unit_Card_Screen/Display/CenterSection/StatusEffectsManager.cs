/*
 * Keeps a list of status effect icons that are created as children of this object, and rebuilds or
 * trims it as effects are added and removed. Each public change invokes _onStatusEffectsUpdated
 * afterwards so listeners can refresh the layout. The list is updated at once, while the removed
 * GameObjects are destroyed only at the end of the frame.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using SolroRel.Abilities.StatusEffects;

namespace UnitCard.Display.CenterSection
{
    public class StatusEffectsManager : UIBehaviour
    {
        [SerializeField]
        private UnityEngine.Events.UnityEvent _onStatusEffectsUpdated;
        [SerializeField]
        private GameObject _statusEffectPrefab;

        private List<StatusEffectIcon> _statusEffects = new List<StatusEffectIcon>();

        public bool HasStatusEffects { get { return _statusEffects.Count > 0; } }
        public ReadOnlyCollection<StatusEffect> StatusEffects
        {
            // Builds a new read-only copy on each call, so later changes do not show up in a copy
            // that was already returned.
            get { return _statusEffects.Select(x => x.StatusEffect).ToList().AsReadOnly(); }
        }

        public void AddStatusEffect(StatusEffect statusEffect)
        {
            if (statusEffect == null)
            {
                Debug.LogWarning(string.Format("Can not add a null status effect."));
                return;
            }
            // Duplicates are not checked, so one effect can have several icons.
            _statusEffects.Add(AddStatusEffectIcon(statusEffect));

            _onStatusEffectsUpdated.Invoke();
        }

        public void RemoveAllStatusEffects()
        {
            // Disable/Remove all game objects.
            while (_statusEffects.Count > 0)
            {
                StatusEffectIcon statusEffect = _statusEffects[0];
                _statusEffects.RemoveAt(0);

                Destroy(statusEffect.gameObject);
            }
            _statusEffects.Clear();

            _onStatusEffectsUpdated.Invoke();
        }

        public void RemoveStatusEffect(StatusEffect statusEffect)
        {
            if (statusEffect == null)
            {
                Debug.LogWarning(string.Format("Can not remove a null status effect."));
            }

            if (_statusEffects.All(x => x.StatusEffect != statusEffect))
            {
                Debug.LogWarning("Can not remove a status effect that is not currently registered with the card.");
            }

            var statusEffectToRemove = _statusEffects.FirstOrDefault(icon => icon.StatusEffect == statusEffect);
            // The Unity object test is false both for null and for a destroyed icon. Only the
            // first matching icon is removed. A missing effect gives only the warnings above, and
            // the event still fires.
            if (statusEffectToRemove)
            {
                _statusEffects.Remove(statusEffectToRemove);
                Destroy(statusEffectToRemove.gameObject);
            }

            _onStatusEffectsUpdated.Invoke();
        }

        private StatusEffectIcon AddStatusEffectIcon(StatusEffect statusEffect)
        {
            var statusEffectObject = Instantiate(_statusEffectPrefab);
            // Passing false keeps the prefab's local layout values instead of keeping its world
            // position under the new parent.
            statusEffectObject.transform.SetParent(transform, false);

            // The prefab must carry a StatusEffectIcon component.
            var statusEffectIconController = statusEffectObject.GetComponent<StatusEffectIcon>();
            statusEffectIconController.Initilaize(statusEffect);

            return statusEffectIconController;
        }

        /// <summary>
        /// Removes the first icon matching the effect and destroys it, without invoking
        /// _onStatusEffectsUpdated.
        /// </summary>
        private void RemoveStatusEffectIcon(StatusEffect statusEffect)
        {
            if (_statusEffects.All(x => x.StatusEffect != statusEffect))
            {
                Debug.LogWarning(string.Format("There was no matching status effect in the list."));
                return;
            }

            var statusEffectIcon = _statusEffects.First(x => x.StatusEffect == statusEffect);
            _statusEffects.Remove(statusEffectIcon);
            Destroy(statusEffectIcon.gameObject);
        }
    }
}
