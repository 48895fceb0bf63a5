/*
 * Shows a unit's current armor and health as numbers and as fill bars, each bar filled to current
 * divided by maximum. Maximums are set through write-only properties that do not redraw; a new
 * maximum takes effect on the next update or card switch. SwitchActiveCard shows or hides the
 * numbers, and when hiding it sets both bars full.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnitCard.Display
{
    public class CurrentStatsDisplay : UIBehaviour
    {
        private int _currentArmor;
        [SerializeField]
        private Image _currentArmorFillerImage;
        [SerializeField]
        private TextMeshProUGUI _currentArmorText;
        private int _currentHealth;
        [SerializeField]
        private Image _currentHealthFillerImage;
        [SerializeField]
        private TextMeshProUGUI _currentHealthText;
        private int _currentMaxArmor;
        private int _currentMaxHealth;

        public int CurrentMaxArmor
        {
            set { _currentMaxArmor = value; }
        }

        public int CurrentMaxHealth
        {
            set { _currentMaxHealth = value; }
        }

        public void SwitchActiveCard(bool active)
        {
            _currentArmorText.gameObject.SetActive(active);
            _currentHealthText.gameObject.SetActive(active);

            if (active)
            {
                _currentArmorText.text = _currentArmor.ToString();
                _currentHealthText.text = _currentHealth.ToString();
            }

            // A zero maximum gives a full bar instead of dividing by zero; for example, armor 3 of
            // 4 fills 0.75. Image clamps fillAmount to 0–1, so a value above its maximum shows
            // full.
            _currentArmorFillerImage.fillAmount = active && _currentMaxArmor != 0 ? (float)_currentArmor / _currentMaxArmor : 1;
            _currentHealthFillerImage.fillAmount = active && _currentMaxHealth != 0 ? (float)_currentHealth / _currentMaxHealth : 1;
        }

        public void UpdateCurrentArmor(int currentArmor)
        {
            _currentArmor = currentArmor;
            _currentArmorText.text = currentArmor.ToString();
            _currentArmorFillerImage.fillAmount = _currentMaxArmor != 0 ? (float)_currentArmor / _currentMaxArmor : 1;
        }

        public void UpdateCurrentHealth(int currentHealth)
        {
            _currentHealth = currentHealth;
            _currentHealthText.text = currentHealth.ToString();
            _currentHealthFillerImage.fillAmount = _currentMaxHealth != 0 ? (float)_currentHealth / _currentMaxHealth : 1;
        }
    }
}
