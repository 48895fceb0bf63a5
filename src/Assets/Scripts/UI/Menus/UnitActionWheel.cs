/*
 * Builds and drives a radial menu of the actions available to the active unit. Setup turns the
 * unit's standard attack, movement, end turn, optional interaction and extra abilities into a tree
 * of UnitActionItemData under one root. SelectNewSubcategory then spawns a centre WheelItem and
 * one ring WheelItem per child. Highlighting comes from directional navigation or from pointer
 * events sent back by each WheelItem, and confirm either starts a transition coroutine or hands
 * the chosen UnitAction to the activation controller and closes the menu. While _transitioning is
 * set, every input handler returns early, and the wheel follows the unit on screen through
 * camera-move events from Setup until OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Selvefen.Animation;
using TMPro;

using SolroRel.CameraSystem;
using SolroRel.Units;
using SolroRel.Abilities;
using SolroRel.GameStates;
using SolroRel.UI.Menus;
using SolroRel.SFX;
using SolroRel.Tutorials;
using SolroRel.Units.UnitActions;
using SolroRel.InteractableObjects;

namespace SolroRel.UI.Menus
{
    public class UnitActionWheel : OptionsWheel, IMenuScript
    {
        /// <summary>
        /// Equal to WheelItem's 0.3-second fade, so old items have finished fading when the wait
        /// ends.
        /// </summary>
        const float TRANSITION_DELAY = .3f;

        public override GameSceneMenuID MenuID { get { return GameSceneMenuID.UnitActionWheel; } }

        IActivationController _activationController;
        /// <summary>
        /// Ring items in child order; each item's ItemIndex must equal its position here, because
        /// HighlightItem compares the two.
        /// </summary>
        protected List<WheelItem> ringItems = new List<WheelItem>();
        WheelItem baseItem;
        /// <summary>
        /// -1 means nothing is highlighted; GamepadConfirm then closes the menu instead of
        /// selecting.
        /// </summary>
        public int _highlightedIndex = -1;

        UnitActionItemData selectedItem;
        UnitActionItemData selectedItemParent;

        /// <summary>
        /// Setup reads entries 1 to 4 (fallback ability icon, move, end turn, interact), so the
        /// array needs at least five sprites.
        /// </summary>
        [SerializeField]
        protected Sprite[] sprites = new Sprite[0];

        [SerializeField, Header("UI Icons")]
        protected GameObject iconPrefab;

        protected override void Awake()
        {
            base.Awake();
            rectTransform = GetComponent<RectTransform>();
        }

        public void Setup(GameSceneMenuController menuController, IActivationController activationController)
        {
            this.menuController = menuController;
            this._activationController = activationController;
            _highlightedIndex = -1;

            // Without an active unit nothing is built and the camera event is not subscribed,
            // leaving the wheel empty.
            if (activationController.ActiveUnit != null)
            {
                Debug.Log(string.Format("Show actions for {0}", activationController.ActiveUnit.Name));
            }
            else
            {
                return;
            }

            IUnitScript unit = activationController.ActiveUnit;

            UnitActionItemData allActionsBaseItem = new UnitActionItemData(string.Empty, null, WheelItemType.Subcategory, UnitActionType.None, NavDir.Center);
            List<UnitActionItemData> allActions = new List<UnitActionItemData>();

            //basic attack
            UnitActionItemData basicAttackItem = new UnitActionItemData("基础攻击", unit.StandardAttack.Icon, WheelItemType.Normal, UnitActionType.AbilityAction, NavDir.West);
            // SetUnitAction replaces this item's label with the standard attack's own name.
            basicAttackItem.SetUnitAction(new UnitAbilityAction(ActionCost.ConsumesAction, unit.StandardAttack));
            allActions.Add(basicAttackItem);

            //move status
            UnitActionItemData moveItem = new UnitActionItemData("移动", sprites[2], WheelItemType.Normal, UnitActionType.Move, NavDir.East);
            moveItem.SetUnitAction(new UnitMoveAction(ActionCost.ConsumesMove, unit.MovementRange));
            allActions.Add(moveItem);
            
            UnitActionItemData endTurnItem = new UnitActionItemData("结束回合", sprites[3], WheelItemType.Normal, UnitActionType.EndTurn, NavDir.South);
            endTurnItem.SetUnitAction(new UnitEndTurnAction());
            allActions.Add(endTurnItem);

            //interact button
            bool anyInteractableObjects = ObjectInteractionHandler.HasAnyInteractableObjects;
            // The interact entry is added only when any interactable objects exist;
            // CreateWheelItem later disables it if none is in range of the unit.
            if (anyInteractableObjects)
            {
                UnitActionItemData interactItem = new UnitActionItemData("互动", sprites[4], WheelItemType.Normal, UnitActionType.Interact, NavDir.SouthWest);
                interactItem.SetUnitAction(new UnitInteractAction(ActionCost.ConsumesAction));
                allActions.Add(interactItem);
            }

            //other abilities
            NavDir[] abilityNavDirs = { NavDir.NorthWest, NavDir.North, NavDir.NorthEast, NavDir.SouthEast };
            // A new list, so removing the standard attack leaves the unit's returned collection
            // untouched.
            List<IAbility> onCastAbilities = new List<IAbility>(unit.GetActiveAbilities(AbilityTriggerType.OnCast));
            // Remove Standard Attack
            if (onCastAbilities.Count > 0) onCastAbilities.Remove(unit.StandardAttack);
            // Up to four extra abilities fill NorthWest, North, NorthEast and SouthEast in order;
            // with two abilities, i = 0 and 1 take NorthWest and North, and at i = 2 no ability is
            // found and the loop ends.
            for (int i = 0; i < 4; i++)
            {
                //get the ability if the unit has one in this slot
                IAbility ability = null;

                if (i < onCastAbilities.Count) ability = onCastAbilities[i]; //null if not enough active abilities

                if (ability == null) break; //skip adding anything for this slot if ht ereis no ability here

                //grab icon
                Sprite icon = ability.Icon;
                if (!icon)
                {
                    icon = sprites[1];
                }

                UnitActionItemData abilityItem = new UnitActionItemData(ability.Name, icon, WheelItemType.Normal, UnitActionType.AbilityAction, abilityNavDirs[i]);
                abilityItem.SetUnitAction(new UnitAbilityAction(ActionCost.ConsumesAction, ability));
                allActions.Add(abilityItem);
            }


            //set sub items
            allActionsBaseItem.SetChildren(allActions);


            // Clears any previous items and builds the centre item plus one ring item per action.
            SelectNewSubcategory(allActionsBaseItem);
            UpdateScreenPosition();

            // Removed in OnDestroy so the destroyed wheel is not called back.
            SimpleCameraControls.OnCameraMoved += CameraMoved;
        }

        void CameraMoved(Transform camera)
        {
            UpdateScreenPosition();
        }

        void UpdateScreenPosition()
        {
            // Skips quietly when there is no main camera, controller or active unit.
            if (Camera.main == null) return;
            if (_activationController == null) return;
            if (_activationController.ActiveUnit == null) return;

            //update button transform to point to unit
            Vector3 screenPoint = Camera.main.WorldToScreenPoint(_activationController.ActiveUnit.WorldPos + new Vector3(0, 0.5f, 0));
            // The anchor is a point 0.5 world units above the unit, converted to screen
            // coordinates.
            rectTransform.position = screenPoint;
        }

        /// <summary>
        /// Final step for a normal action: the controller learns the chosen action at once, the
        /// clicked icon pings while every item fades out, and the menu is closed after
        /// TRANSITION_DELAY. _transitioning is left set, so no further input is taken.
        /// </summary>
        IEnumerator SelectUnitAction(UnitActionItemData clickedItemData, WheelItem clickedItem)
        {
            //indicate we're transitioning so we don't receive other input until done
            _transitioning = true;

            //inform controller we selected a new action
            _activationController.NewUnitActionSelected(clickedItemData.UnitAction);

            //ping clicked item
            PingItem(clickedItem);

            //clear out old items
            ClearOutOldItems();

            //wait some time
            yield return new WaitForSeconds(TRANSITION_DELAY);

            //close the menu
            menuController.CloseMenuByReference(this);

            yield return null;
        }

        IEnumerator TransitionToSubcategory(UnitActionItemData newItemToSelect, WheelItem clickedItem)
        {
            // A second transition request while one is running is dropped.
            if (_transitioning) yield break;

            //indicate we're transitioning so we don't receive other input until done
            _transitioning = true;

            clickedItem.SetHighlighted(false);

            // Removed from ringItems before ClearOutOldItems so that call does not fade it out
            // here; after the delay it becomes baseItem and moves to the centre.
            ringItems.Remove(clickedItem);
            //clear out old items
            ClearOutOldItems();

            //wait some time
            yield return new WaitForSeconds(TRANSITION_DELAY);

            //slide clicked item to the center
            baseItem = clickedItem;
            clickedItem.FadeIn(Vector3.zero);

            //setup new items
            SelectNewSubcategory(newItemToSelect);

            _transitioning = false;
        }

        IEnumerator TransitionToParent(UnitActionItemData newItemToSelect, WheelItem parentItem)
        {
            if (_transitioning) yield break;

            _transitioning = true;

            // Dropping the reference first keeps ClearOutOldItems from fading that object.
            baseItem = null;

            //clear out old items
            ClearOutOldItems();

            //wait some time
            yield return new WaitForSeconds(TRANSITION_DELAY);

            //put parent into appropriate ring spot
            ringItems.Add(parentItem);
            // RingPosition was stored in WheelItem.Setup, so the parent slides back to its
            // original slot.
            parentItem.FadeIn(parentItem.RingPosition);

            //setup new items
            SelectNewSubcategory(newItemToSelect);

            _transitioning = false;
        }

        /// <summary>
        /// Each FadeOut destroys its own object once its animation ends, so this only drops
        /// references; the objects stay visible while they fade.
        /// </summary>
        void ClearOutOldItems()
        {
            _highlightedIndex = -1;
            //clear base
            if (baseItem)
            {
                baseItem.FadeOut();
                baseItem = null;
            }
            while(ringItems.Count > 0)
            {
                ringItems[0].FadeOut();
                ringItems.RemoveAt(0);
            }

            ringItems = new List<WheelItem>();
        }

        void SelectNewSubcategory(UnitActionItemData itemData)
        {
            // Normal items have no ring of their own, so only subcategories are opened.
            if (itemData.Type != WheelItemType.Subcategory) return;

            selectedItem = itemData;
            selectedItemParent = selectedItem.Parent;

            //clear out the old items
            ClearOutOldItems();

            //create item for base of wheel
            if (!baseItem)
            {
                // The centre item gets index -1 and fades to the centre, so hovering it clears the
                // ring highlight.
                baseItem = CreateWheelItem(itemData, -1, itemData.NavDir, false);
            }

            //create elements for ring
            for (int i = 0; i < itemData.Children.Count; i++)
            {
                // Index i matches the item's position in ringItems, which HighlightItem depends
                // on.
                ringItems.Add(CreateWheelItem(itemData.Children[i], i, itemData.Children[i].NavDir, true));
            }
        }

        /// <summary>
        /// Places an item 172 units from the wheel centre along its direction's angle, read in
        /// degrees: an angle of 90 gives about (0, 172). Each later check can only make the item
        /// unselectable, so failing any one of them disables it.
        /// </summary>
        WheelItem CreateWheelItem(UnitActionItemData itemData, int itemIndex, NavDir directionFromCenter, bool animateToRing)
        {
            //get angle to use
            float angle = directionFromCenter.GetAngle();

            //get distance from center
            float distFromCenter = 172;

            //calc new position in the circle for new item
            float x = Mathf.Cos(angle * Mathf.Deg2Rad) * distFromCenter;
            float y = Mathf.Sin(angle * Mathf.Deg2Rad) * distFromCenter;

            Vector3 newPosition = new Vector3(x, y);

            GameObject newObj = GameObject.Instantiate(wheelItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;

            //parent obj under this transform
            RectTransform newItemTransform = newObj.GetComponent<RectTransform>();
            // Passing false keeps the prefab's local layout relative to itemsRoot rather than its
            // world pose.
            newItemTransform.SetParent(itemsRoot, false);

            //get script
            WheelItem ringItemScript = newObj.GetComponent<WheelItem>();
            ringItemScript.Setup(itemData, this, itemIndex, newPosition, animateToRing);

            // The centre item has no UnitAction and skips this requirement check.
            if (itemData.UnitAction != null && !itemData.UnitAction.UnitMeetsAllRequirements(_activationController.ActiveUnit))
            {
                ringItemScript.SetSelectableState(false);
            }
            
            //checks for interact
            if (itemData.ActionType == UnitActionType.Interact)
            {
                if (ObjectInteractionHandler.GetObjectsInRange(_activationController.ActiveUnit.GridPoint).Count == 0)
                {
                    //nothing in range to interact with, disable from clicking
                    ringItemScript.SetSelectableState(false);
                }
            }

            // While an action sequence runs, only End Turn stays selectable.
            if (itemData.ActionType != UnitActionType.EndTurn && _activationController.ActionSequenceInProgress)
            {
                ringItemScript.SetSelectableState(false);
            }

            if(TutorialController.Instance && TutorialController.Instance.ActiveTutorial && TutorialController.Instance.ActiveTutorial is ForceActionSelection)
            {
                ForceActionSelection tutorial = TutorialController.Instance.ActiveTutorial as ForceActionSelection;
                // Compared with the item's Name, which for ability items is the ability's name set
                // by SetUnitAction.
                if(!itemData.Name.Equals(tutorial.ActionName))
                {
                    ringItemScript.SetSelectableState(false);
                }
            }

            return ringItemScript;
        }

        bool _transitioning = false;

        public void HighlightItem(int index)
        {
            // Repeated calls with the same index do nothing, so hover and navigation do not
            // restart animations.
            if (_highlightedIndex == index) return;

            _highlightedIndex = index;

            for (int i = 0; i < ringItems.Count; i++)
            {
                // An index of -1, or one outside the ring, unhighlights every item.
                ringItems[i].SetHighlighted(i == index);
            }
        }

        public void HighlightItem(WheelItem wheelItem)
        {
            HighlightItem(wheelItem.ItemIndex);
        }

        int GetWheelItemIndex(NavDir navDir)
        {
            for(int i = 0; i < ringItems.Count; i++)
            {
                if(ringItems[i].Data.NavDir == navDir)
                {
                    return i;
                }
            }
            // With no item in that direction, -1 is returned and Navigation clears the highlight.
            return -1;
        }

        void PingItem(WheelItem wheelItem)
        {
            // A copy of the icon at the item's ring position grows to double size and fades; the
            // real item is faded separately by ClearOutOldItems.
            Image ping = CreateImage(wheelItem.Icon.sprite, wheelItem.RingPosition);

            Animate.Scale(ping.rectTransform, new Vector3(2f, 2f, 2f), TRANSITION_DELAY);
            Animate.Alpha(ping, 0f, TRANSITION_DELAY, 0.1f);

            // The 0.4-second delay outlasts the 0.3-second animations before the copy is
            // destroyed.
            StartCoroutine(DestroyImage(ping, 0.4f));
        }

        Image CreateImage(Sprite sprite, Vector3 position)
        {
            GameObject spriteToggle = GameObject.Instantiate(iconPrefab, position, Quaternion.identity) as GameObject;
            RectTransform spriteToggleTransform = spriteToggle.GetComponent<RectTransform>();
            spriteToggleTransform.SetParent(itemsRoot, false);
            // Instantiate took the position as a world position; setting it again as localPosition
            // puts the copy in itemsRoot's space, where RingPosition is measured.
            spriteToggleTransform.localPosition = position;
            Image spriteToggleImage = spriteToggle.GetComponent<Image>();
            spriteToggleImage.sprite = sprite;

            return spriteToggleImage;
        }

        IEnumerator DestroyImage(Image image, float delay)
        {
            yield return new WaitForSeconds(delay);
            yield return new WaitForEndOfFrame();

            Destroy(image.gameObject);
        }


        public override void Show()
        {
        }

        public override void Hide()
        {
        }

        public override void SetToNonInteractable()
        {
        }

        public override void CloseAndDestroy()
        {
            StartCoroutine(DestroySelfAfterDelay(0));
        }


        public override void GamepadConfirm()
        {
            if (_transitioning) return;

            // With nothing highlighted, confirm closes the menu, except in gamepad cursor mode
            // where it is ignored.
            if (_highlightedIndex == -1)
            {
                if(!InputController.GamepadCursorMode && !_transitioning)
                {
                    //close menu
                    menuController.CloseMenuByReference(this);
                }
                return;
            }
            else
            {
                //get highlighted wheel item
                WheelItem wheelItem = ringItems[_highlightedIndex];
                UnitActionItemData itemData = wheelItem.Data;
                //check if the item can be selected
                if (!wheelItem.IsSelectable)
                {
                    // Unselectable items are ignored, with no click sound.
                    return;
                }
                if (itemData != null)
                {
                    _transitioning = true;
                    if (itemData.Type == WheelItemType.Subcategory)
                    {
                        //transition to selected sub category
                        StartCoroutine(TransitionToSubcategory(itemData, wheelItem));
                    }
                    else if (itemData.Type == WheelItemType.Normal)
                    {
                        //attempt to select ability and move to planning phase if ability is selectable
                        StartCoroutine(SelectUnitAction(itemData, wheelItem));
                    }
                }
            }
            // Reached once a selection has been started, so each accepted selection plays one
            // click.
            AudioController.PlaySoundEffect(SoundEffectID.ClickUI, Vector3.zero, 0f);
        }

        public override void GamepadCancel()
        {
            if (_transitioning) return;

            //close menu
            menuController.CloseMenuByReference(this);
        }

        public override void Navigation(NavDir navDir, Vector2 axisInput)
        {
            if (_transitioning) return;

            HighlightItem(GetWheelItemIndex(navDir));
        }

        /// <summary>
        /// Mouse buttons reuse the gamepad handlers; the mouse picks its item by hovering, which
        /// WheelItem reports through HighlightItem.
        /// </summary>
        public override void MousePrimaryPressed()
        {
            if (_transitioning) return;

            GamepadConfirm();
        }

        public override void MouseSecondaryPressed()
        {
            if (_transitioning) return;

            GamepadCancel();
        }

        void OnDestroy()
        {
            SimpleCameraControls.OnCameraMoved -= CameraMoved;
        }
    }

    /// <summary>
    /// CreateWheelItem checks Interact and EndTurn to apply their own selectability rules.
    /// </summary>
    public enum UnitActionType
    {
        None = 0,
        EndTurn = 1,
        Move = 2,
        AbilityAction = 3,
        Interact = 4
    }

    /// <summary>
    /// One node in the wheel's menu tree: label, icon and direction, an optional UnitAction, and
    /// links to its parent and children.
    /// </summary>
    public class UnitActionItemData : WheelItemData
    {
        UnitActionItemData _parent;
        List<UnitActionItemData> _children = new List<UnitActionItemData>();
        UnitAction _unitAction;
        UnitActionType _actionType;
        NavDir _navDir = NavDir.None;

        public UnitActionItemData(string name, Sprite itemSprite, WheelItemType type, UnitActionType actionType, NavDir navDir)
        {
            this.name = name;
            this.itemSprite = itemSprite;
            this.type = type;
            this._actionType = actionType;
            this._navDir = navDir;
        }

        public UnitActionItemData Parent { get { return _parent; } }

        public List<UnitActionItemData> Children { get { return _children; } }

        public UnitAction UnitAction { get { return _unitAction; } }

        public UnitActionType ActionType { get { return _actionType; } }

        public NavDir NavDir { get { return _navDir; } }

        public void SetUnitAction(UnitAction unitAction)
        {
            this._unitAction = unitAction;
            if (_unitAction is UnitAbilityAction)
            {
                // Ability items always show the ability's own name, whatever label the constructor
                // received.
                name = (_unitAction as UnitAbilityAction).Ability.Name;
            }

            // _unitAction must not be null here, since its Description is read.
            description = _unitAction.Description;
        }

        public void SetChildren(List<UnitActionItemData> children)
        {
            // The list is copied, so later changes to the caller's list do not affect this node;
            // the child objects themselves are shared.
            this._children = new List<UnitActionItemData>(children);
            for (int i = 0; i < this._children.Count; i++)
            {
                this._children[i].SetParent(this);
            }
            // An empty list leaves the type unchanged; any children turn this node into a
            // subcategory.
            if (_children.Count > 0)
            {
                type = WheelItemType.Subcategory;
            }
        }

        public void SetParent(UnitActionItemData parent)
        {
            this._parent = parent;
        }
    }
}
