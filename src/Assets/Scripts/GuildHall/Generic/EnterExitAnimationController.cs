/*
 * Drives the required Animator through two triggers, Enter and Exit, fired by the public methods.
 * Awake hashes the trigger names and caches the Animator, so TriggerEnter and TriggerExit must not
 * run before Awake.
 */
using ReusableScripts.MonoBehaviours;
using UnityEngine;

namespace GuildHall.Generic
{
  [RequireComponent(typeof(Animator))]
  public class EnterExitAnimationController : MonoBehaviour
  {
    private Animator _animator;
    private int _enterTriggerHashedId;
    private int _exitTriggerHashedId;

    /*
     * Public Methods
     */
    public void TriggerEnter()
    {
      _animator.SetTrigger(_enterTriggerHashedId);
    }

    public void TriggerExit()
    {
      _animator.SetTrigger(_exitTriggerHashedId);
    }

    /*
    * Unity Methods 
    */
    private void Awake()
    {
      // The Animator controller must define triggers named exactly Enter and Exit for these hashes
      // to match.
      _enterTriggerHashedId = Animator.StringToHash("Enter");
      _exitTriggerHashedId = Animator.StringToHash("Exit");
      _animator = GetComponent<Animator>();
    }
  }
}
