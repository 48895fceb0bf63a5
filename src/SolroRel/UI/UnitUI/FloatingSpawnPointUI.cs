/*
 * Shows a spawn point's name, health, armor, block, assigned dice and darkness power over the map,
 * reusing the FloatingUI icon and highlight logic. Setup subscribes to the spawn point's events
 * and refreshes at once; the panel is highlighted while hovered, selected, forced or inside the
 * highlight timer, and removes itself when the spawn point's unit dies.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using SolroRel.Units;
using SolroRel.TileObjectives;

namespace SolroRel.UI.UnitUI
{
    public class FloatingSpawnPointUI : FloatingUI
    {
        private ISpawnPoint spawnPoint;

        [SerializeField]
        [Header("Additional UI Elements")]
        protected TextMeshProUGUI darknessPowerText = default;

        protected override void Awake()
        {
            base.Awake();
        }

        public void Setup(ISpawnPoint spawnPoint)
        {
            this.spawnPoint = spawnPoint;
            // The GameObject takes the spawn point's name, and that same string is shown as the
            // label.
            name = spawnPoint.Name;
            nameText.text = name;

            spawnPoint.AssignTextHost(this);
            spawnPoint.OnStatsChanged += UpdateUIElements;
            spawnPoint.OnUnitDied += UnitHasDied;
            spawnPoint.OnUnitDied += UnitHasDied;
            spawnPoint.OnMouseOver += OnMouseOverUnit;
            spawnPoint.OnSelected += OnSelectedUnit;
            spawnPoint.WasFocused += OnUnitFocused;
            showDiceAssignment = spawnPoint.ShowAssignedDice;

            UpdateUIElements();
            UpdateState();
        }

        private void UpdateUIElements()
        {
            if (spawnPoint == null)
            {
                return;
            }

            UpdateIcons(
                spawnPoint.CurrentHealth,
                spawnPoint.MaxHealth,
                spawnPoint.HealthPercent,
                spawnPoint.CurrentArmor,
                spawnPoint.MaxArmor,
                spawnPoint.BlockAmount);

            UpdateDiceIcon(spawnPoint.AssignedDice);

            darknessPowerText.text = spawnPoint.DarknessPower.ToString();
        }

        protected override void UpdateState()
        {
            if (MouseOver || Selected || ForcedHighlight || HighlightCounter > 0f)
            {
                SetToHighlighted();
            }
            else
            {
                SetToFaded();
            }
        }

        protected void UnitHasDied()
        {
            // Clearing the reference makes any later OnStatsChanged call return at the null check
            // in UpdateUIElements before DestroySelf removes the object.
            spawnPoint = null;
            DestroySelf();
        }
    }
}
