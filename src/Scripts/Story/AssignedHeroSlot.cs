/*
 * A party slot that holds at most one AvailableHero, shows its selection image, and highlights
 * itself in the party colour while the pointer is over it. A PartyBox calls Setup first.
 * AssignHero and ClearHero keep the slot and the hero pointing at each other: the slot stores the
 * hero, and the hero stores the slot and the party.
 */
using SolroRel.Adventures;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SolroRel.Story
{
  public class AssignedHeroSlot : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
  {
    private AvailableHero _assignedHero;
    public AvailableHero AssignedHero
    {
      get { return _assignedHero; }
    }

    private PartyID _partyID;

    [SerializeField] private Image _heroImage;
    [SerializeField] private Image _mouseOverHighlight;
    private bool _mouseOver;

    public bool MouseOver
    {
      get { return _mouseOver; }
    }

    private Color _partyColor = Color.black;

    private void Awake()
    {
      useGUILayout = false;
    }

    public void Setup(PartyID partyID, Color partyColor)
    {
      _partyID = partyID;
      _partyColor = partyColor;

      // The highlight Image stays enabled and in the party colour. Visibility is switched only
      // through its GameObject, starting hidden.
      _mouseOverHighlight.color = _partyColor;
      _mouseOverHighlight.enabled = true;
      _mouseOverHighlight.gameObject.SetActive(false);
      
      // An empty slot shows no image, not a blank sprite.
      _heroImage.sprite = null;
      _heroImage.enabled = false;
    }

    public void AssignHero(AvailableHero hero)
    {
      // Clearing first releases the previous hero's party assignment, so a replaced hero is not
      // left marked as in this party.
      if (_assignedHero != null)
      {
        ClearHero();
      }

      _assignedHero = hero;
      // If the hero still belongs to another slot, AssignToParty clears that slot, which moves the
      // hero here rather than copying it.
      _assignedHero.AssignToParty(_partyID, _partyColor, this);

      _heroImage.sprite = _assignedHero.HeroData.BaseHeroData.CharacterHeroSelectionImage;
      _heroImage.enabled = true;
    }

    public void ClearHero()
    {
      if (_assignedHero)
      {
        _assignedHero.ClearPartyAssignment();
      }
      _assignedHero = null;

      _heroImage.sprite = null;
      _heroImage.enabled = false;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
      // The flag makes repeated enter or exit events idempotent.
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
