// Stand-in for UnityEngine.UI.Toggle and ToggleGroup: a click flips the toggle; in a group, turning one on turns the others off.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        [SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                m_Group?.Unregister(this);
                m_Group = value;
                m_Group?.Register(this);
            }
        }

        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }

        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        /// <summary>Turns the toggle on or off; turning it on first turns the others of its group off.</summary>
        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            // Unity applies the group only while both are active, and there turning off the last
            // toggle keeps it on but still calls onValueChanged.
            if (!value && m_Group != null && !m_Group.allowSwitchOff && !m_Group.AnyOtherOn(this)) return;
            m_IsOn = value;
            if (value) m_Group?.NotifyToggleOn(this, notify);
            if (notify) m_OnValueChanged.Invoke(m_IsOn);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) isOn = !isOn;
        }

        /// <summary>
        /// Without an OnDisable, a disabled toggle stays in its group; Unity's Toggle leaves the
        /// group when disabled.
        /// </summary>
        protected override void OnEnable() { m_Group?.Register(this); }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        readonly List<Toggle> _toggles = new List<Toggle>();

        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

        internal void Register(Toggle toggle) { if (!_toggles.Contains(toggle)) _toggles.Add(toggle); }
        internal void Unregister(Toggle toggle) { _toggles.Remove(toggle); }
        internal bool AnyOtherOn(Toggle toggle) { return _toggles.Any(t => t != toggle && t.isOn); }

        internal void NotifyToggleOn(Toggle toggle, bool notify)
        {
            foreach (var other in _toggles.Where(t => t != toggle && t.isOn).ToList())
                if (notify) other.isOn = false;
                else other.SetIsOnWithoutNotify(false);
        }

        public bool AnyTogglesOn() { return _toggles.Any(t => t.isOn); }
    }
}
