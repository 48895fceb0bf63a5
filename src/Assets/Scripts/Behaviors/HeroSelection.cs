/*
 * Keeps a static list of every live instance: each Awake adds itself, creating the list if needed,
 * and each OnDestroy removes itself, dropping the list to null once the last one is gone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Meta
{
    public class HeroSelection : MonoBehaviour
    {
        private static List<HeroSelection> _heroSelections;

        private UnityEngine.Events.UnityEvent _heroSelected;
        private UnityEngine.Events.UnityEvent _heroUnselected;

        private void Awake()
        {
            if (_heroSelections == null)
            {
                _heroSelections = new List<HeroSelection>();
            }

            _heroSelections.Add(this);
        }

        private void OnDestroy()
        {
            _heroSelections.Remove(this);

            if (_heroSelections.Count == 0)
            {
                _heroSelections = null;
            }
        }
    }
}
