/*
 * Keeps a dialog box's option buttons hidden from Start until the OnTypingFinished override runs,
 * then shows them all. Null entries in the array are skipped both times.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.Story
{
  public class NormalDialogBox : DialogBoxBase
  {
    [SerializeField] private GameObject[] _optionButtons = new GameObject[0];

    private void Start()
    {
      for (var index = 0; index < _optionButtons.Length; index++)
      {
        // Unassigned inspector entries are null and would otherwise throw.
        if (_optionButtons[index])
        {
          _optionButtons[index].SetActive(false);
        }
      }
    }

    protected override void OnTypingFinished()
    {
      for (var index = 0; index < _optionButtons.Length; index++)
      {
        if (_optionButtons[index])
        {
          _optionButtons[index].SetActive(true);
        }
      }

    }
  }
}
