/*
 * Shows a unit's name, health, armor, block, aggro and assigned dice in a floating panel, plus a
 * squad role icon for non-hero units. Setup subscribes to the unit's events so stat changes redraw
 * the icons and death or removal destroys the panel. Heroes keep the aggro dot and never show the
 * group icon or dice; other units hide the aggro dot and follow the unit's ShowAssignedDice flag.
 * Unlike the spawn point panel, an active unit also stays highlighted.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using SolroRel.UnitGroups;
using SolroRel.Units;

namespace SolroRel.UI.UnitUI
{
    public class FloatingUnitUI : FloatingUI
    {
        private IUnitScript unit;
        protected bool active;
        protected bool hero;

        [SerializeField]
        [Header("Aggro")]
        protected TextMeshProUGUI aggroText = default;
        [SerializeField]
        protected Image aggroDot = default;

        [Header("Unit Group")]
        [SerializeField]
        protected Image unitGroupIcon = default;
        [SerializeField]
        protected CanvasGroup groupStatusCanvasGroup = default;
        [SerializeField]
        protected Sprite[] unitGroupSprites = new Sprite[0];

        protected override void Awake()
        {
            base.Awake();
        }

        public void Setup(IUnitScript unit)
        {
            this.unit = unit;
            name = string.Format("({0} UI)", unit.Name);
            nameText.text = unit.Name;

            unit.AssignTextHost(this);
            hero = (unit.Rank == UnitRank.Hero);

            unit.OnStatsChanged += UpdateUIElements;
            unit.OnUnitDied += UnitHasDied;
            unit.OnUnitWasRemoved += UnitHasDied;
            unit.OnSetActive += OnSetActive;
            unit.OnMouseOver += OnMouseOverUnit;
            unit.OnSelected += OnSelectedUnit;
            unit.WasFocused += OnUnitFocused;

            // Hero panels leave showDiceAssignment at its default false, so UpdateDiceIcon always
            // hides their dice icon.
            if (hero)
            {
                unitGroupIcon.enabled = false;
            }
            else
            {
                aggroDot.gameObject.SetActive(false);
                showDiceAssignment = unit.ShowAssignedDice;
            }
            
            UpdateUIElements();
            UpdateState();
        }

        private void UpdateUIElements()
        {
            if (unit == null)
            {
                return;
            }

            UpdateIcons(
                unit.CurrentHealth,
                unit.MaxHealth,
                unit.HealthPercent,
                unit.CurrentArmor,
                unit.MaxArmor,
                unit.BlockAmount);

            UpdateDiceIcon(unit.AssignedDice);

            aggroText.text = unit.CurrentAggro.ToString();

            if (!hero)
            {
                UpdateGroupStatusIcon();
            }
        }

        protected override void UpdateState()
        {
            if (MouseOver || active || Selected || ForcedHighlight || HighlightCounter > 0f)
            {
                SetToHighlighted();
            }
            else
            {
                SetToFaded();
            }
        }

        protected void OnSetActive(bool active)
        {
            this.active = active;
            UpdateState();
        }

        protected void FadeOutGroupStatus()
        {
            Selvefen.Animation.Animate.Alpha(groupStatusCanvasGroup, 0f, 0.4f, 0f);
        }

        protected void HighlightGroupStatus()
        {
            Selvefen.Animation.Animate.Alpha(groupStatusCanvasGroup, 1f, 0.2f, 0f);
        }

        private void UpdateGroupStatusIcon()
        {
            // Non-hero units must implement ICombatObject, as the cast result is read below
            // without a null check.
            var groupableUnit = unit as ICombatObject;

            // The role icon shows only for a squad that isn't scattering; unitGroupSprites needs
            // at least two entries, index 0 for a member and 1 for a leader, and any other status
            // clears the sprite.
            if (!groupableUnit.Scattering && groupableUnit.UnitGroup != null &&
                groupableUnit.UnitGroup.Type == UnitGroupType.Squad)
            {
                switch (unit.GroupStatus)
                {
                    case GroupStatus.Member:
                        unitGroupIcon.sprite = unitGroupSprites[0];
                        break;
                    
                    case GroupStatus.Leader:
                        unitGroupIcon.sprite = unitGroupSprites[1];
                        break;

                    default:
                        unitGroupIcon.sprite = null;
                        break;
                }
            }
            else
            {
                unitGroupIcon.sprite = null;
            }

            // With no sprite the Image is disabled rather than drawn blank.
            unitGroupIcon.enabled = (unitGroupIcon.sprite != null);

            // The group status fade follows HighlightMembers for any group type, even when the
            // role icon is hidden.
            if (groupableUnit.UnitGroup != null)
            {
                bool highlight = groupableUnit.UnitGroup.HighlightMembers;

                if (highlight)
                {
                    HighlightGroupStatus();
                }
                else
                {
                    FadeOutGroupStatus();
                }
            }
        }

        protected void UnitHasDied()
        {
            // Nulling the unit makes later OnStatsChanged calls stop at the null check before the
            // panel is destroyed.
            unit = null;
            DestroySelf();
        }
    }
}
