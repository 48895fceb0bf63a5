/*
 * Forwards the animation hub's low-bar hero-selection hide and show events to the inherited
 * _onHide and _onShow events.
 */
using GuildHall.Communications.Animation;
using GuildHall.Scene;
using ReusableScripts.MonoBehaviours;
using UnityEngine;

namespace GuildHall.HeroBuilderHeroSelection
{
    public class LowBarHeroSelectionAnimationController : ShowHideAnimationReceiver
    {
        protected override void Awake()
        {
            AnimationCommunicationHub.Instance.OnLowBarHeroSelectionHide.AddListener(_onHide.Invoke);
            AnimationCommunicationHub.Instance.OnLowBarHeroSelectionShow.AddListener(_onShow.Invoke);
        }
    }
}
