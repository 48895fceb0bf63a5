/*
 * Represents one selectable hero in the story party screen. Setup shows its name, a level of 0,
 * and its image. It records which AssignedHeroSlot and party it belongs to, and tints a colour
 * swatch with that party's colour. Each assignment or clearing raises OnAssignmentChanged so
 * listeners can refresh. The hero data needs Setup before any assignment call.
 */
using SolroRel.Adventures;
using ReusableScripts.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using TMPro;

namespace SolroRel.Story
{
  public delegate void StatsChanged();
  public class AvailableHero : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
  {
    public event StatsChanged OnAssignmentChanged;

    private GameHeroData _heroData;
    public GameHeroData HeroData { get { return _heroData; } }
    private AssignedHeroSlot _assignedHeroSlot;
    public AssignedHeroSlot AssignedHeroSlot { get { return _assignedHeroSlot; } }
    /// <summary>
    /// With no hero data yet, the hero counts as unassigned rather than throwing.
    /// </summary>
    public bool IsAssignedToAParty { get { return _heroData != null ? _heroData.PartyID != PartyID.None : false; } }

    [Header("UI Elements")] [SerializeField]
    private TextMeshProUGUI _heroName;
    [SerializeField] private TextMeshProUGUI _heroLevel;
    [SerializeField] private Image _heroImage;
    [SerializeField] private Image _heroPartyColor;
    [SerializeField] private Image _mouseOverHighlight;

    private bool _mouseOver;
    public bool MouseOver { get { return _mouseOver; } }

    private void Awake()
    {
      useGUILayout = false;
    }

    public void Setup(GameHeroData hero)
    {
      _heroData = hero;

      _heroName.text = _heroData.Name;
      _heroLevel.text = string.Format("{0}", 0);
      _heroImage.sprite = _heroData.BaseHeroData.CharacterHeroSelectionImage;
      _heroPartyColor.color = Color.black;
    }

    public void AssignToParty(PartyID partyID, Color partyColor, AssignedHeroSlot heroSlot)
    {
      // The old slot's ClearHero calls back into ClearPartyAssignment, so moving a hero between
      // slots raises OnAssignmentChanged twice: once for the clear and once for the new
      // assignment.
      if (_assignedHeroSlot != null)
      {
        _assignedHeroSlot.ClearHero();
      }

      _heroData.SetPartyID(partyID);
      _heroPartyColor.color = partyColor;
      _assignedHeroSlot = heroSlot;
      AssignmentChanged();
    }

    public void ClearPartyAssignment()
    {
      // Black and PartyID.None mark the unassigned state, matching Setup.
      _heroData.SetPartyID(PartyID.None);
      _heroPartyColor.color = Color.black;
      _assignedHeroSlot = null;
      AssignmentChanged();
    }

    private void AssignmentChanged()
    {
      // The check prevents a NullReferenceException when nothing has subscribed.
      if (OnAssignmentChanged != null)
      {
        OnAssignmentChanged();
      }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
      if (_mouseOver) return;

      _mouseOver = true;
      _mouseOverHighlight.gameObject.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
      if (!_mouseOver) return;

      _mouseOver = false;
      _mouseOverHighlight.gameObject.SetActive(false);
    }
  }
}
