/*
 * Shows on-screen tooltips for abilities, die faces, status effects, tile effects, consumables,
 * turn order tokens and plain text, through static entry points that forward to a single scene
 * instance. Each public show call first clears whatever is on screen. It then builds a tooltip by
 * instantiating a prefab under this object, filling it in and fading it in, and records it in
 * activeTooltips. Removal fades a tooltip out only if it is still active, but always drops it from
 * the list. Until Awake has run, and after the instance is destroyed, every static call does
 * nothing, and the single-ability overload returns null.
 */
using SolroRel.Abilities;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Abilities.TileEffects;
using SolroRel.ConsumableActions;
using SolroRel.GameStates;
using SolroRel.TurnOrderSystem;
using SolroRel.UnitGroups;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SolroRel.UI
{
    public class Tooltips : MonoBehaviour
    {
        /// <summary>
        /// Seconds used for every fade-out; both creation paths fade in over a fixed 0.20 seconds
        /// instead.
        /// </summary>
        private const float DEFAULT_FADEOUT = 0.12f;

        [Header("Prefabs")]
        [SerializeField]
        protected GameObject genericTextTooltipPrefab;
        [SerializeField]
        protected GameObject genericContentTooltipPrefab;

        /// <summary>
        /// Tooltips currently treated as on screen. Each creator appends here and the removal
        /// methods take entries out, so its count decides whether a new request must clear first.
        /// </summary>
        protected List<UITooltip> activeTooltips = new List<UITooltip> ();

        #region Singleton
        /// <summary>
        /// Set in Awake and cleared in OnDestroy. The static methods test it with Unity's object
        /// truth check, so a destroyed instance also counts as absent.
        /// </summary>
        private static Tooltips _instance = null;
        /// <summary>
        /// Text-only objective tooltips are blocked while the active unit is being dragged or is
        /// aiming.
        /// </summary>
        private bool _objectiveTooltipsAreAllowed
        {
            get { return !ActionController.IsDraggingActiveUnit && !ActionController.ActiveUnitIsAiming; }
        }

        private void Awake ()
        {
            _instance = this;
            // Skips Unity's GUILayout pass for this behaviour; nothing here draws through OnGUI.
            useGUILayout = false;
        }

        #endregion

        #region Ability
        /// <summary>
        /// Unlike the other overloads, this returns the created GameObject, or null when there is
        /// no instance.
        /// </summary>
        public static GameObject ShowTooltip(IAbility ability, Vector3 startingPos)
        {
            if (!_instance)
            {
                return null;
            }

            if (_instance.activeTooltips.Count > 0)
            {
                _instance.RemoveAllTooltips();
            }

            return _instance.CreateAbilityTooltip(ability, startingPos);
        }

        public static void ShowTooltip(List<IAbility> abilities, Vector3 startingPos)
        {
            if (!_instance)
            {
                return;
            }

            if (_instance.activeTooltips.Count > 0)
            {
                _instance.RemoveAllTooltips();
            }

            // The list is shown over several frames by a coroutine that belongs to the instance,
            // so deactivating or destroying this object stops any items not yet shown.
            _instance.StartCoroutine(_instance.DisplayAbilityToolTips(abilities, startingPos));
        }

        /// <summary>
        /// Consumes the caller's list: each pass takes element 0, builds its tooltip, removes it
        /// from the list and waits 0.05 seconds. The list is therefore empty when the coroutine
        /// ends, and an empty list shows nothing. The offset grows by 104 per item; for example,
        /// the third item gets startingPos.y + 208.
        /// </summary>
        protected IEnumerator DisplayAbilityToolTips(List<IAbility> abilities, Vector3 startingPos)
        {
            float height = 104; // The size of the ability display.

            int index = 0;
            while (abilities.Count > 0)
            {
                var pos = startingPos;
                pos.y += height * index;
                CreateAbilityTooltip(abilities[0], pos);

                abilities.RemoveAt(0);
                index++;
                yield return new WaitForSeconds(.05f);
            }
        }
        
        protected GameObject CreateAbilityTooltip(IAbility ability, Vector3 position)
        {
            // The content tooltip takes the ability's own icon, name and description.
            return CreateGenericContentTooltip(ability.Icon, ability.Name, ability.Description);
        }
        #endregion

        #region Die Face
        public static void ShowTooltip(ActionDiceFace actionDiceFace, Vector3 startingPos)
        {
            if (!_instance)
            {
                return;
            }
            if (_instance.activeTooltips.Count > 0)
            {
                _instance.RemoveAllTooltips();
            }
            _instance.CreateActionDiceTooltip(actionDiceFace, startingPos);
        }

        protected void CreateActionDiceTooltip(ActionDiceFace actionDiceFace, Vector3 position)
        {
            // The icon is looked up by face, and the text is chosen by the switch below.
            var sprite = IconManager.GetSprite(actionDiceFace);
            var title = "Title";
            var description = "Description";

            // Faces with no case here, such as None, the green and wild specials and the melee,
            // ranged and magic bonuses, keep the initial "Title" and "Description" strings.
            switch (actionDiceFace)
            {
                case ActionDiceFace.PowerBonus:
                    title = "力量加成";
                    description = "增加 1 点主动技能的威力";
                    break;
                case ActionDiceFace.PowerBonusX2:
                    title = "力量加成 x2";
                    description = "增加 2 点主动技能的威力";
                    break;
                case ActionDiceFace.BlockBonus:
                    title = "格挡加成";
                    description = "降低遭受的技能伤害 1 点";
                    break;
                case ActionDiceFace.BlockBonusX2:
                    title = "格挡加成 x2";
                    description = "降低遭受的技能伤害 2 点";
                    break;
                case ActionDiceFace.MovementBonus:
                    title = "移动加成";
                    description = "增加移动距离 1 格。";
                    break;
                case ActionDiceFace.MovementBonusX2:
                    title = "移动加成 x2";
                    description = "增加移动距离 2 格。";
                    break;
                case ActionDiceFace.Heal:
                    title = "治疗";
                    description = "恢复1生命值。";
                    break;
                case ActionDiceFace.HealX2:
                    title = "治疗x2";
                    description = "恢复2生命值。";
                    break;
                case ActionDiceFace.Skull:
                    title = "骷髅";
                    description = "可使用骷髅技能。";
                    break;
                case ActionDiceFace.SkullX2:
                    title = "骷髅 x2";
                    description = "可使用骷髅技能。";
                    break;
                case ActionDiceFace.RedSpecial:
                    title = "Active Special";
                    description = "Allows the use of Active Abilities.";
                    break;
                case ActionDiceFace.BlueSpecial:
                    title = "Passive Special";
                    description = "Allows the use of Passive Abilities.";
                    break;
            }

            CreateGenericContentTooltip(sprite, title, description);
        }
        #endregion

        #region Status Effect
        public static void ShowTooltip(IStatusEffect statusEffect, Vector3 startingPos)
        {
            if (!_instance)
            {
                return;
            }
            if (_instance.activeTooltips.Count > 0)
            {
                _instance.RemoveAllTooltips();
            }
            _instance.CreateStatusEffectTooltip(statusEffect, startingPos);
        }

        /// <summary>
        /// Status effects supply their own sprite, name and description, so no per-type text is
        /// needed.
        /// </summary>
        protected void CreateStatusEffectTooltip(IStatusEffect statusEffect, Vector3 position)
        {
            CreateGenericContentTooltip(statusEffect.Sprite, statusEffect.Name, statusEffect.Description);
        }
        #endregion

        #region Tile Effect
        public static void ShowTooltip(ITileEffect tileEffect, Vector3 startingPos)
        {
            if (!_instance)
            {
                return;
            }
            if (_instance.activeTooltips.Count > 0)
            {
                _instance.RemoveAllTooltips();
            }
            _instance.CreateTileEffectTooltip(tileEffect, startingPos);
        }

        protected void CreateTileEffectTooltip(ITileEffect tileEffect, Vector3 position)
        {
            CreateGenericContentTooltip(tileEffect.Sprite, tileEffect.Name, tileEffect.Description);
        }
        #endregion

        #region Consumable Item
        public static void ShowTooltip(RuntimeConsumableData consumableData, Vector3 startingPos)
        {
            if (!_instance)
            {
                return;
            }
            if (_instance.activeTooltips.Count > 0)
            {
                _instance.RemoveAllTooltips();
            }
            _instance.CreateConsumableItemTooltip(consumableData, startingPos);
        }

        /// <summary>
        /// Icon, name and description are read straight from the runtime consumable data.
        /// </summary>
        protected void CreateConsumableItemTooltip(RuntimeConsumableData consumableData, Vector3 position)
        {
            var sprite = consumableData.Icon;
            var title = consumableData.Name;
            var description = consumableData.Description;

            CreateGenericContentTooltip(sprite, title, description);
        }
        #endregion

        #region TurnOrderToken
        public static void ShowTooltip(TurnOrderToken turnOrderToken, Vector3 startingPos)
        {
            if (!_instance)
            {
                return;
            }
            if (_instance.activeTooltips.Count > 0)
            {
                _instance.RemoveAllTooltips();
            }
            _instance.CreateTurnOrderTokenTooltip(turnOrderToken, startingPos);
        }

        protected void CreateTurnOrderTokenTooltip(TurnOrderToken turnOrderToken, Vector3 position)
        {
            var sprite = turnOrderToken.Icon;
            var title = "Title";
            var description = "Description";

            // Group types without a case keep the "Title" and "Description" defaults. The icon
            // always comes from the token, whatever the group type.
            switch (turnOrderToken.GroupType)
            {
                case UnitGroupType.Hero:
                    title = "Hero Activation";
                    description = "Heroes are powerful single units.";
                    break;
                case UnitGroupType.Squad:
                    title = "Consul Squad Activation";
                    description = "Squads are unit groups that have a leader.";
                    break;
                case UnitGroupType.Pack:
                    title = "Consul Pack Activation";
                    description = "Packs are unit groups that do not have a leader.";
                    break;
                case UnitGroupType.SpawnPoint:
                    title = "Consul Spawner Activation";
                    description = "Spawners summon more units onto the battlefield over time.";
                    break;
            }

            CreateGenericContentTooltip(sprite, title, description);
        }
        #endregion

        #region String Message

        public static void ShowObjectiveTooltip(string displayText)
        {
            if (!_instance)
            {
                return;
            }
            if (_instance.activeTooltips.Count > 0)
            {
                _instance.RemoveAllTooltips();
            }
            // This check runs after the clear, so while dragging or aiming the call removes what
            // was showing and then shows nothing.
            if (!_instance._objectiveTooltipsAreAllowed)
            {
                return;
            }
            _instance.CreateGenericTextTooltip(displayText);
        }

        public static void ShowTooltip(string displayText)
        {
            if (!_instance)
            {
                return;
            }
            if (_instance.activeTooltips.Count > 0)
            {
                _instance.RemoveAllTooltips();
            }
            _instance.CreateGenericTextTooltip(displayText);
        }

        /// <summary>
        /// Builds a text-only tooltip; unlike the content path, it returns nothing to the caller.
        /// </summary>
        private void CreateGenericTextTooltip(string displayText)
        {
            // The tooltip is created at the origin and then parented with worldPositionStays
            // false. This keeps the prefab's local RectTransform values relative to this object,
            // rather than adjusting them to preserve a world position.
            var newGO = Instantiate(genericTextTooltipPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            var rectTransform = newGO.GetComponent<RectTransform>();
            rectTransform.SetParent(transform, false);

            // The prefab must carry a GenericTextTooltip component, or Setup fails. It is stored
            // as a UITooltip, so it is removed the same way as every other tooltip.
            var tooltipComponent = newGO.GetComponent<GenericTextTooltip>();
            tooltipComponent.Setup(displayText);

            activeTooltips.Add(tooltipComponent);

            tooltipComponent.FadeIn(0.20f);
        }

        private GameObject CreateGenericContentTooltip(Sprite icon, string title, string displayText)
        {
            var newGO = Instantiate(genericContentTooltipPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            var rectTransform = newGO.GetComponent<RectTransform>();
            rectTransform.SetParent(transform, false);

            // Follows the same steps as the text tooltip, but with the content prefab and its
            // icon, title and text.
            var tooltipComponent = newGO.GetComponent<GenericContentTooltip>();
            tooltipComponent.Setup(icon, title, displayText);

            activeTooltips.Add(tooltipComponent);


            tooltipComponent.FadeIn(0.20f);

            return newGO;
        }

        #endregion

        public static void Remove(UITooltip tooltip)
        {
            if (!_instance)
            {
                return;
            }
            _instance.RemoveTooltip(tooltip);
        }

        /// <summary>
        /// Fades out only a tooltip still marked active, but always takes it out of the list. A
        /// second call for the same tooltip finds nothing to remove.
        /// </summary>
        protected void RemoveTooltip(UITooltip tooltip)
        {
            if (tooltip.Active)
            {
                tooltip.FadeOut(DEFAULT_FADEOUT);
            }

            activeTooltips.Remove(tooltip);
        }

        /// <summary>
        /// Empties the list front to back, fading out each active entry; inactive entries are just
        /// dropped. The field is then replaced with a new empty list, so any other reference to the
        /// old list stops tracking this one.
        /// </summary>
        protected void RemoveAllTooltips()
        {
            while (activeTooltips.Count > 0)
            {
                var toolTip = activeTooltips[0];
                if (toolTip.Active)
                {
                    toolTip.FadeOut(DEFAULT_FADEOUT);
                }

                activeTooltips.Remove(toolTip);
            }

            activeTooltips = new List<UITooltip>();
        }

        /// <summary>
        /// Removes every tooltip without showing a new one.
        /// </summary>
        public static void Clear()
        {
            if (!_instance)
            {
                return;
            }
            _instance.RemoveAllTooltips();
        }

        /// <summary>
        /// Clears the static reference so later static calls return early instead of touching a
        /// destroyed object.
        /// </summary>
        private void OnDestroy()
        {
            _instance = null;
        }
    }
}
