/*
 * Builds one party's row of hero slots at Start. It creates _partySize copies of the slot prefab
 * under this RectTransform and sets each up with the party's ID and colour. MouseOverSlot exposes
 * which of them the pointer is over. The slot list is empty until Start has run.
 */
using System.Collections.Generic;
using System.Linq;
using SolroRel.Adventures;
using UnityEngine;

using TMPro;

namespace SolroRel.Story
{
  public class PartyBox : MonoBehaviour
  {
    [Header("Party Properties")] [SerializeField]
    private PartyID _partyID;

    [SerializeField] private Color _partyColor = Color.white;
    [SerializeField] private int _partySize = 2;

    [Space(8)] [SerializeField] private GameObject _assignedHeroSlotPrefab;
    private List<AssignedHeroSlot> _heroSlots = new List<AssignedHeroSlot>();

    [Header("UI Elements")] [SerializeField]
    private TextMeshProUGUI _partyName;


    // Use this for initialization
    private void Awake()
    {
      useGUILayout = false;
    }

    private void Start()
    {
      // With the default _partySize of 2, two slots are created. A size of 0 or less creates none.
      for (var slotIndex = 0; slotIndex < _partySize; slotIndex++)
      {
        var newSlot = Instantiate(_assignedHeroSlotPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        var newPanelTransform = newSlot.transform as RectTransform;
        // Passing false keeps the prefab's local layout values instead of preserving its world
        // position under the new parent.
        newPanelTransform.SetParent(transform as RectTransform, false);

        var slot = newSlot.GetComponent<AssignedHeroSlot>();
        slot.Setup(_partyID, _partyColor);
        _heroSlots.Add(slot);
      }

      _partyName.color = _partyColor;
    }

    public AssignedHeroSlot MouseOverSlot
    {
      get
      {
        // Returns the first hovered slot in creation order, or null when none is hovered or Start
        // has not yet created the slots.
        return _heroSlots.FirstOrDefault(slot => slot.MouseOver);
      }
    }
  }
}
