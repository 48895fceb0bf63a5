/*
 * Shows one action-die face on a UI Image by choosing one of the inspector-assigned sprites for
 * each ActionDiceFace value. UpdateDieFace hides the GameObject for None and otherwise shows it
 * and swaps in the matching sprite. A face with no case throws. The Image is cached in Awake but
 * is also looked up again on demand, because updates can arrive before Awake has run.
 */
using System;
using SolroRel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.EquipSlots
{
  /// <summary>
  /// Guarantees that GetComponent&lt;Image&gt; in Awake and UpdateDieFace finds an Image on this
  /// object.
  /// </summary>
  [RequireComponent(typeof(Image))]
  public class DieFaceImage : UIBehaviour
  {
    [SerializeField]
    private Sprite _blockBonus;
    [SerializeField]
    private Sprite _blockBonusX2;
    [SerializeField]
    private Sprite _blueSpecial;
    /// <summary>
    /// Target Image, not serialized; it is set in Awake or lazily by UpdateDieFace.
    /// </summary>
    private Image _dieFaceImage;
    [SerializeField]
    private Sprite _greenSpecial;
    [SerializeField]
    private Sprite _heal;
    [SerializeField]
    private Sprite _healX2;
    [SerializeField]
    private Sprite _magicBonus;
    [SerializeField]
    private Sprite _meleeBonus;
    [SerializeField]
    private Sprite _movementBonus;
    [SerializeField]
    private Sprite _movementBonusX2;
    [SerializeField]
    private Sprite _powerBonus;
    [SerializeField]
    private Sprite _powerBonusX2;
    [SerializeField]
    private Sprite _rangeBonus;
    [SerializeField]
    private Sprite _redSpecial;
    [SerializeField]
    private Sprite _skull;
    [SerializeField]
    private Sprite _skullX2;
    [SerializeField]
    private Sprite _wildSpecial;

    protected override void Awake()
    {
      base.Awake();
      _dieFaceImage = GetComponent<Image>();
    }

    public void UpdateDieFace(ActionDiceFace dieFace)
    {
      // Unity skips Awake while a GameObject is inactive, and the SetActive call below can
      // deactivate this one, so a call may arrive before Awake has cached the Image.
      if (_dieFaceImage == null) {
        _dieFaceImage = GetComponent<Image>();
      }

      // A named constant lets the SetActive check and the switch case share one value.
      const ActionDiceFace ignoreCase = ActionDiceFace.None;
      // None deactivates the object and any other face reactivates it, so a hidden slot reappears
      // once it is given a real face.
      gameObject.SetActive(dieFace != ignoreCase);

      switch (dieFace) {
        case ActionDiceFace.PowerBonus:
          _dieFaceImage.sprite = _powerBonus;
          break;
        case ActionDiceFace.PowerBonusX2:
          _dieFaceImage.sprite = _powerBonusX2;
          break;
        case ActionDiceFace.BlockBonus:
          _dieFaceImage.sprite = _blockBonus;
          break;
        case ActionDiceFace.BlockBonusX2:
          _dieFaceImage.sprite = _blockBonusX2;
          break;
        case ActionDiceFace.MovementBonus:
          _dieFaceImage.sprite = _movementBonus;
          break;
        case ActionDiceFace.MovementBonusX2:
          _dieFaceImage.sprite = _movementBonusX2;
          break;
        case ActionDiceFace.Heal:
          _dieFaceImage.sprite = _heal;
          break;
        case ActionDiceFace.HealX2:
          _dieFaceImage.sprite = _healX2;
          break;
        case ActionDiceFace.Skull:
          _dieFaceImage.sprite = _skull;
          break;
        case ActionDiceFace.SkullX2:
          _dieFaceImage.sprite = _skullX2;
          break;
        case ActionDiceFace.RedSpecial:
          _dieFaceImage.sprite = _redSpecial;
          break;
        case ActionDiceFace.BlueSpecial:
          _dieFaceImage.sprite = _blueSpecial;
          break;
        case ActionDiceFace.GreenSpecial:
          _dieFaceImage.sprite = _greenSpecial;
          break;
        case ActionDiceFace.WildSpecial:
          _dieFaceImage.sprite = _wildSpecial;
          break;
        case ActionDiceFace.MeleeBonus:
          _dieFaceImage.sprite = _meleeBonus;
          break;
        // RangedBonus maps to the field named _rangeBonus.
        case ActionDiceFace.RangedBonus:
          _dieFaceImage.sprite = _rangeBonus;
          break;
        case ActionDiceFace.MagicBonus:
          _dieFaceImage.sprite = _magicBonus;
          break;
        // The old sprite stays in place, but it is hidden because the object was just deactivated.
        case ignoreCase:
          break;
        default:
          // Any value not listed above throws, and the object has already been activated by that
          // point.
          throw new ArgumentOutOfRangeException("dieFace", dieFace, null);
      }
    }
  }
}
