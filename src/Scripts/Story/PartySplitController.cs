/*
 * Runs a drag-and-drop screen where each hero from the adventure becomes an AvailableHero entry
 * that the player drags into slots of the PartyBox children. Start builds the entries, optionally
 * filtered by the incoming party IDs, and subscribes to each entry's assignment changes so the
 * confirm button text and interactability stay current. Mouse press picks a hero from the list or
 * lifts one out of a hovered slot, Update moves the drag icon with the cursor, and release drops
 * it into the hovered slot, swapping with the hero already there when the drag began in a slot.
 * Confirm advances the parent StoryModule once every hero is assigned.
 */
using System.Collections.Generic;
using System.Linq;
using ReusableScripts.MonoBehaviours;
using SolroRel.Adventures;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace SolroRel.Story
{
  public class PartySplitController : MonoBehaviour
  {
    [Header("Available Hero Elements")] [SerializeField]
    private GameObject _availableHeroPrefab;

    [SerializeField] private RectTransform _availableHeroRoot;

    [Header("Incoming Party IDs")] [SerializeField]
    private PartyID[] _incomingPartyIDs = new PartyID[1];
    private List<AvailableHero> _availableHeroes = new List<AvailableHero>();
    private PartyBox[] _partyBoxes = new PartyBox[0];
    /// <summary>
    /// Recounted with LINQ on every read.
    /// </summary>
    private int _numberOfAssignedHeroes
    {
      get { return _availableHeroes.Where(hero => hero.IsAssignedToAParty).Count(); }
    }

    private bool _confirmWasPressed;

    private bool _readyToConfirm
    {
      // True once every listed hero is assigned; with no heroes it is already true, since 0 >= 0.
      get { return _numberOfAssignedHeroes >= _availableHeroes.Count; }
    }

    [Header("Confirm Button")] [SerializeField]
    private TextMeshProUGUI _confirmButtonText;
    [SerializeField] private Button _confirmButton;

    [Header("Hero Drag Image")]
    [SerializeField] private Image _heroDragIcon;
    private AvailableHero _dragHero;
    private AssignedHeroSlot _pulledFromSlot;
    private bool _draggingAHero;

    // Use this for initialization
    private void Awake()
    {
      useGUILayout = false;
    }

    private void Start()
    {
      var heroes = AdventureManager.Instance.AllHeroes;
      // Filtering applies only when specific IDs are listed: an empty array or one containing All
      // or None keeps every hero; otherwise heroes with PartyID.None are kept alongside those in
      // the listed parties.
      if (_incomingPartyIDs.Length > 0 && !_incomingPartyIDs.Contains(PartyID.All) && !_incomingPartyIDs.Contains(PartyID.None))
        heroes = heroes.Where(hero => hero.PartyID == PartyID.None || _incomingPartyIDs.Contains(hero.PartyID)).ToList();

      foreach (var heroData in heroes)
      {
        var newAvailableHero = Instantiate(_availableHeroPrefab, Vector3.zero, Quaternion.identity);
        var newparentTransform = newAvailableHero.transform as RectTransform;
        // Passing false keeps the prefab's local layout under the list root instead of preserving
        // its world position.
        newparentTransform.SetParent(_availableHeroRoot, false);

        var availableHero = newAvailableHero.GetComponent<AvailableHero>();
        availableHero.Setup(heroData);
        _availableHeroes.Add(availableHero);
        availableHero.OnAssignmentChanged += HeroAssignmentChanged;
      }

      _heroDragIcon.enabled = false;
      _partyBoxes = GetComponentsInChildren<PartyBox>();
      // Called once here to set the button state before any assignment happens.
      HeroAssignmentChanged();
    }

    private void Update()
    {
      if (_draggingAHero)
      {
        _heroDragIcon.rectTransform.position = Input.mousePosition;
      }
    }

    public void ConfirmButtonPressed()
    {
      // _confirmWasPressed makes ShowNextSlide run at most once, even if the button is clicked
      // again before the slide changes.
      if (_readyToConfirm && !_confirmWasPressed)
      {
        _confirmWasPressed = true;
        var storyModule = GetComponentInParent<StoryModule>();
        storyModule.ShowNextSlide();
      }
    }

    private void HeroAssignmentChanged()
    {
      if (_readyToConfirm)
      {
        _confirmButtonText.text = "Confirm";
        _confirmButton.interactable = true;
      }
      else
      {
        // Example: three heroes with two assigned shows Assigned (2/3) and the button stays
        // disabled.
        _confirmButtonText.text = string.Format("Assigned ({0}/{1})", _numberOfAssignedHeroes, _availableHeroes.Count);
        _confirmButton.interactable = false;
      }
    }

    private void SetDragHero(AvailableHero selectedHero)
    {
      if (selectedHero == null) return;

      _dragHero = selectedHero;
      _draggingAHero = true;
      _heroDragIcon.sprite = selectedHero.HeroData.BaseHeroData.CharacterHeroSelectionImage;
      _heroDragIcon.enabled = true;
    }

    private void ClearDragProperties()
    {
      _dragHero = null;
      _pulledFromSlot = null;
      _draggingAHero = false;
      _heroDragIcon.enabled = false;
    }

    public void MousePrimaryPressed()
    {
      var availableHero = _availableHeroes.FirstOrDefault(hero => hero.MouseOver);
      // Takes the hovered slot of the first PartyBox reporting one, or null when the cursor is
      // over no slot.
      var slotPulledFrom = _partyBoxes.Any(box => box.MouseOverSlot != null) ? _partyBoxes.FirstOrDefault(box => box.MouseOverSlot != null).MouseOverSlot : null;

      // A hovered list entry wins over a hovered slot.
      if (availableHero != null)
      {
        SetDragHero(availableHero);
      }
      else if (slotPulledFrom != null)
      {
        _pulledFromSlot = slotPulledFrom;
        var hero = _pulledFromSlot.AssignedHero;

        if (hero)
        {
          // The hero leaves its slot as soon as the drag starts, so releasing it outside any slot
          // leaves it unassigned.
          _pulledFromSlot.ClearHero();
          SetDragHero(hero);
        }
      }
    }

    public void MousePrimaryReleased()
    {
      if (_draggingAHero)
      {
        var slotToAssign = _partyBoxes.Any(box => box.MouseOverSlot != null) ? _partyBoxes.FirstOrDefault(box => box.MouseOverSlot != null).MouseOverSlot : null;
        if (slotToAssign)
        {
          // When the drag began in a slot, the target's previous hero, if any, goes back into that
          // origin slot, so the two heroes swap.
          if (_pulledFromSlot)
          {
            var newDragHero = slotToAssign.AssignedHero;
            slotToAssign.AssignHero(_dragHero);

            if (newDragHero)
            {
              _pulledFromSlot.AssignHero(newDragHero);
            }
          }
          else
          {
            slotToAssign.AssignHero(_dragHero);
          }
        }

        // Runs whether or not a slot was hit, ending the drag.
        ClearDragProperties();
      }
    }

    /// <summary>
    /// This and the input handlers below have empty bodies, so those inputs have no effect on this
    /// screen.
    /// </summary>
    public void MouseSecondaryPressed()
    {
    }

    public void MouseSecondaryReleased()
    {
    }

    public void KeyboardEscape()
    {
    }

    public void GamepadConfirm()
    {
    }

    public void GamepadCancel()
    {
    }

    public void Navigation(NavDir navDir, Vector2 axisInput)
    {
    }
  }
}
