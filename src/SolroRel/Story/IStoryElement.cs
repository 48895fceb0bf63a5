/*
 * A story slide's states run Inactive, AnimatingIn, Active, AnimatingOut (0 to 3). A story element
 * raises OnStateChanged, takes start and end durations, and can be forced to show or be reset.
 */
using SolroRel.GridSystem;

namespace SolroRel.Story
{
    public enum StorySlideState : int
    {
        Inactive = 0,

        AnimatingIn = 1,
        Active = 2,
        AnimatingOut = 3
    }

    public interface IStoryElement
    {
        event StateChanged OnStateChanged;

        bool AnimationIsComplete { get; }
        void OnSlideStart(float duration);
        void OnSlideEnd(float duration);

        void ForceShow();
        void Reset();
    }
}
