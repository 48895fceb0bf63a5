/*
 * Declares the delegate signatures for the game's events. These cover combat events about units,
 * gamepad, keyboard and mouse input, camera and menu controls, round and combat lifecycle, and
 * per-unit notifications. The delegates hold no logic; each fixes only what a handler receives,
 * such as the affected ICombatObject, a gamepad player index, or a square and grid point for mouse
 * movement. Parameterless delegates are bare notifications, so a handler gets no context from the
 * call itself.
 */
using UnityEngine;
using Loot.Consumables;
using SolroRel.Abilities.StatusEffects;
using SolroRel.GameStates;
using SolroRel.InteractableObjects;
using SolroRel.Units;
using SolroRel.Units.UnitActions;

namespace SolroRel
{
    /// <summary>
    /// Activation signals pass nothing, so handlers are not told which unit activated.
    /// </summary>
    public delegate void ActivationComplete();
    public delegate void BeganActivation();

    // Combat event delegates
    public delegate void CEUnitActivationHasEnded(ICombatObject combatObject);
    public delegate void CEUnitCalledRally(ICombatObject combatObject);
    public delegate void CEUnitEnteredSquare(ICombatObject combatObject, ISquareScript squareScript);
    /// <summary>
    /// Aggro gains pass an IUnitScript rather than an ICombatObject, together with the unit's
    /// current aggro value.
    /// </summary>
    public delegate void CEUnitGainedAggro(IUnitScript unitScript, int currentAggro);
    public delegate void CEUnitHasDied(ICombatObject combatObject);
    public delegate void CEUnitReceivedDamage(ICombatObject combatObject);
    /// <summary>
    /// Passes both the receiving object and the status effect it received.
    /// </summary>
    public delegate void CEUnitReceivedStatusEffect(ICombatObject combatObject, IStatusEffect statusEffect);
    /// <summary>
    /// Passes the die face assigned to the unit.
    /// </summary>
    public delegate void CEUnitWasAssignedActionDice(ICombatObject combatObject, ActionDiceFace actionDice);
    public delegate void CEUnitWasRemovedFromGame(ICombatObject combatObject);

    /// <summary>
    /// Passes the camera's Transform itself rather than a position.
    /// </summary>
    public delegate void CameraMoved(Transform cameraTransform);
    public delegate void CancelAction();
    public delegate void CombatEnd();
    public delegate void CombatObjectSetActive(ICombatObject combatObject);
    public delegate void CombatObjectSetInactive(ICombatObject combatObject);
    public delegate void CombatStart();
    public delegate void ConfirmAction();
    /// <summary>
    /// Consumable delegates pass the item data; the use event also passes the unit it was used on.
    /// </summary>
    public delegate void ConsumableSetActive(ConsumableItemData activeConsumable);
    public delegate void ConsumableWasUsed(ConsumableItemData usedConsumable, IUnitScript targetUnit);
    public delegate void Focused(bool focused);
    public delegate void GameStateChanged(GameStateID gameStateID);

    // Gamepad input delegates
    public delegate void GamepadBackPressed(int playerIndex);
    /// <summary>
    /// Gamepad delegates pass the index of the player whose input it was; the three nav delegates
    /// also pass a Vector2 axis reading.
    /// </summary>
    public delegate void GamepadCancelPressed(int playerIndex);
    public delegate void GamepadComparePressed(int playerIndex);
    public delegate void GamepadConfirmPressed(int playerIndex);
    public delegate void GamepadCycleNext(int playerIndex);
    public delegate void GamepadCyclePrev(int playerIndex);
    public delegate void GamepadInfoPressed(int playerIndex);
    public delegate void GamepadPrimaryNav(int playerIndex, Vector2 inputAxis);
    public delegate void GamepadSecondaryNav(int playerIndex, Vector2 inputAxis);
    public delegate void GamepadStartPressed(int playerIndex);
    public delegate void GamepadTertiaryNav(int playerIndex, Vector2 inputAxis);
    public delegate void GamepadZoomToggle(int playerIndex);

    public delegate void HighlightFloatingUIPressed();
    public delegate void HighlightFloatingUIReleased();

    // Keyboard input delegates
    public delegate void KeyboardCycleNext();
    /// <summary>
    /// Keyboard delegates carry no player index, unlike the gamepad ones.
    /// </summary>
    public delegate void KeyboardCyclePrev();
    public delegate void KeyboardEscape();

    public delegate void LootWasDropped();

    // Mouse input delegates
    public delegate void MouseEnteredNewSquare(ISquareScript squareScript, GridPoint gridPoint);
    /// <summary>
    /// MouseMoved passes a Vector3 position; MouseScroll passes a float amount.
    /// </summary>
    public delegate void MouseMoved(Vector3 mousePosition);
    public delegate void MouseOver(bool mouseOver);
    /// <summary>
    /// Each of the three mouse buttons has separate pressed, released and double delegates.
    /// </summary>
    public delegate void MousePrimaryDouble();
    public delegate void MousePrimaryPressed();
    public delegate void MousePrimaryReleased();
    public delegate void MouseScroll(float scrollAmount);
    public delegate void MouseSecondaryDouble();
    public delegate void MouseSecondaryPressed();
    public delegate void MouseSecondaryReleased();
    public delegate void MouseTertiaryDouble();
    public delegate void MouseTertiaryPressed();
    public delegate void MouseTertiaryReleased();

    /// <summary>
    /// Camera move keys pass their NavDir, with separate press and release delegates.
    /// </summary>
    public delegate void OnCameraMoveKeyPressed(NavDir navDir);
    public delegate void OnCameraMoveKeyReleased(NavDir navDir);
    public delegate void OpenUnitActionWheelPressed();
    public delegate void OpenUnitActionWheelReleased();
    /// <summary>
    /// Context menu delegates pass a player index like the gamepad delegates.
    /// </summary>
    public delegate void PrimaryContextMenuPressed(int playerIndex);
    public delegate void PrimaryContextMenuReleased(int playerIndex);
    public delegate void RoundEnd();
    public delegate void RoundStart();
    public delegate void SecondaryContextMenuPressed(int playerIndex);
    public delegate void SecondaryContextMenuReleased(int playerIndex);
    public delegate void Selected(bool selected);
    public delegate void SetActive(bool active);
    public delegate void SkippedDicePhase();
    public delegate void SpawnerGainedPower();
    public delegate void SpawnerReceivedDamage();
    public delegate void StateChanged();
    public delegate void StatsChanged();
    public delegate void StoryModuleCompleted();
    public delegate void TurnOrderChanged();
    /// <summary>
    /// Passes the UnitAction that was selected.
    /// </summary>
    public delegate void UnitActionSelected(UnitAction unitAction);

    // Unit event delegates
    public delegate void UnitCalledRally();
    /// <summary>
    /// Most unit delegates take no arguments; those that do pass the unit or object involved.
    /// </summary>
    public delegate void UnitHasAttacked();
    public delegate void UnitHasDied();
    public delegate void UnitHasSpawned(ICombatObject combatObject);
    /// <summary>
    /// Passes both the unit and the interactable object involved.
    /// </summary>
    public delegate void UnitInteractedWithObject(IUnitScript unit, InteractableObjectScript interactableObject);
    public delegate void UnitReceivedDamageHigh();
    public delegate void UnitReceivedDamageLow();
    public delegate void UnitWasRallied();
    public delegate void UnitWasRemoved();
    public delegate void UnitWasScattered();
    /// <summary>
    /// Selection changes pass the combat object that was selected or unselected.
    /// </summary>
    public delegate void UnitWasSelected(ICombatObject combatObject);
    public delegate void UnitWasSpawned();
    public delegate void UnitWasUnselected(ICombatObject combatObject);
}
