/*
 * Runs eased tweens of alpha, anchors, pivot, positions and scale on Unity objects as coroutines
 * hosted by one persistent Animate instance. Each public static entry point builds an IEnumerator
 * for the target. It either starts it directly with StartCoroutine, or wraps it in an
 * ActiveAnimation keyed by GameObject and AnimType and passes it to StartAnimation, which first
 * stops any registered entry with the same key. Coroutines handed their ActiveAnimation remove it
 * from _activeAnimations when their loop finishes, and StopAllAnimationsForObject stops and
 * removes every registered entry for one object. Every coroutine counts duration down by
 * Time.deltaTime, turns the elapsed time into a fraction, maps it through the cached cubic ease or
 * an optional AnimationCurve, and writes the property each frame.
 */
using Easing;
using ReusableScripts.MonoBehaviours;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Selvefen.Animation
{
    public class Animate : PersistentAutoGeneratingSingletonMonoBehaviour<Animate>
    {
        #region Fields

        /// <summary>
        /// Currently active animations
        /// </summary>
        private List<ActiveAnimation> _activeAnimations = new List<ActiveAnimation>();
        #endregion
        #region Properties

        protected override string _gameObjectName
        {
            get
            {
                return "GARRALIA.Animate";
            }
        }
        #endregion
        #region Monobehaviour Functions

        /// <summary>
        /// Cached cubic ease-in-out delegate shared by every tween that has no curve. It is
        /// assigned in AdvancedAwake, so it must be set before any coroutine reaches its first
        /// eased frame.
        /// </summary>
        private Easing.EaseDelegate cubicInOut;

        /// <summary>
        /// Runs the base class setup first, then builds the ease delegate once, so coroutines do
        /// not look it up every frame.
        /// </summary>
        protected override void AdvancedAwake()
        {
            base.AdvancedAwake();

            cubicInOut = Ease.GetDelegate(EaseEquation.Cubic, EaseType.EaseInOut);
        }
        #endregion
        #region Static Functions

        /// <summary>
        /// Stops all animation currently active on the given game object.
        /// This usually occurs when the given game object is about to be destroyed.
        /// </summary>
        /// <param name="gameObject">Game object with active animations to stop.</param>
        public static void StopAllAnimationsForObject(GameObject gameObject)
        {
            // Only entries registered through StartAnimation are found. Tweens started straight
            // with StartCoroutine (MeshRenderer alpha, Anchor, Pivot, AnchoredPositionY) are not
            // in the list and keep running.
            Instance.StopActiveAnimationsForObject(gameObject);
        }

        /// <summary>
        /// Stops all animation currently active on the given game object.
        /// This usually occurs when the given game object is about to be destroyed.
        /// </summary>
        /// <param name="gameObject">Game object with active animations to stop.</param>
        private void StopActiveAnimationsForObject(GameObject gameObject)
        {
            // The matches are copied with ToList because RemoveAnimation shrinks _activeAnimations
            // inside the loop. Filtering the live list while removing from it would change the
            // collection being enumerated.
            List<ActiveAnimation> animations = _activeAnimations.Where(animation => animation.gameObject == gameObject).ToList();
            for (int idx = 0; idx < animations.Count; idx++)
            {
                // Each entry is stopped before it is removed, so it leaves the registry already
                // halted.
                animations[idx].Stop(this);
                RemoveAnimation(animations[idx]);
            }
        }

        /// <summary>
        /// Keeps at most one registered tween per GameObject and AnimType. For example, calling
        /// Position and then LocalPosition on the same object stops the first, because both use
        /// AnimType.Position. Alpha on a Graphic and on a CanvasGroup that share one GameObject
        /// also replace each other.
        /// </summary>
        private void StartAnimation(ActiveAnimation activeAnimation)
        {
            StopAnimation(activeAnimation.gameObject, activeAnimation.animType);
            activeAnimation.Start(Instance);
            _activeAnimations.Add(activeAnimation);
        }

        private void StopAnimation(GameObject gameObject, AnimType animType)
        {
            // A match needs both the same GameObject and the same AnimType. Tweens of other types
            // on that object, such as Scale during a Position tween, are left alone.
            List<ActiveAnimation> animations = _activeAnimations.Where(animation => animation.gameObject == gameObject && animation.animType == animType).ToList();
            for (int idx = 0; idx < animations.Count; idx++)
            {
                animations[idx].Stop(this);
                RemoveAnimation(animations[idx]);
            }
        }

        private void RemoveAnimation(ActiveAnimation activeAnimation)
        {
            // List.Remove returns false when the entry is already gone, so removing it twice
            // (stopped, then finished) does nothing more.
            _activeAnimations.Remove(activeAnimation);
        }

        public static void Alpha(Graphic graphic, float targetAlpha, float duration, float delay = 0)
        {
            // The ActiveAnimation is created before the coroutine because the coroutine keeps a
            // reference to it and removes that same entry when it finishes.
            var animation = new ActiveAnimation(graphic.gameObject, AnimType.Alpha);
            // Creating the iterator runs none of its body; nothing happens until it is started
            // through StartAnimation.
            var coroutine = Instance.AnimateGraphicAlpha(graphic, targetAlpha, duration, delay, animation);
            animation.anim = coroutine;
            Instance.StartAnimation(animation);
        }

        public static void Alpha(CanvasGroup canvasGroup, float targetAlpha, float duration, float delay = 0)
        {
            var animation = new ActiveAnimation(canvasGroup.gameObject, AnimType.Alpha);
            var coroutine = Instance.AnimateAlpha(canvasGroup, targetAlpha, duration, delay, animation);
            animation.anim = coroutine;
            Instance.StartAnimation(animation);
        }

        public static void Alpha(SpriteRenderer spriteRenderer, float targetAlpha, float duration, float delay = 0)
        {
            var animation = new ActiveAnimation(spriteRenderer.gameObject, AnimType.Alpha);
            var coroutine = Instance.AnimateAlpha(spriteRenderer, targetAlpha, duration, delay, animation);
            animation.anim = coroutine;
            Instance.StartAnimation(animation);
        }

        public static void Alpha(MeshRenderer meshRenderer, float targetAlpha, float duration, float delay = 0)
        {
            // Started directly and never registered, so it is neither replaced by a later alpha
            // call nor stopped by StopAllAnimationsForObject.
            Instance.StartCoroutine(Instance.AnimateAlpha(meshRenderer, targetAlpha, duration, delay));
        }

        protected IEnumerator AnimateGraphicAlpha(Graphic graphic, float targetAlpha, float duration, float delay, ActiveAnimation activeAnimation)
        {
            // Only a positive delay waits; zero or a negative delay moves straight on to the
            // tween.
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            // Unity's bool operator is false for a destroyed object, so this catches a graphic
            // destroyed during the delay.
            if (!graphic)
            {
                yield break;
            }

            // The counter runs from duration down past zero. A duration of zero or less skips the
            // loop, leaving the colour unchanged while the entry is still removed.
            float counter = duration;
            Color startColor = graphic.color;
            Color endColor = startColor;
            endColor.a = targetAlpha;

            while (counter > 0)
            {
                counter -= Time.deltaTime;
                // Worked example: with duration 0.5 and a 0.02 s frame, counter becomes 0.48 and
                // percent 0.04. On the last frame the counter goes negative, e.g. -0.01, giving
                // percent 1.02.
                float percent = (duration - counter) / duration;
                float animValue = (float)cubicInOut(percent, 0, 1, 1);

                // Checked every frame because the graphic can be destroyed between frames while
                // the coroutine is still running.
                if (!graphic)
                {
                    yield break;
                }

                // endColor copies the start RGB, so only alpha moves. Any RGB change made
                // elsewhere during the tween is overwritten with the start RGB each frame.
                // Color.Lerp clamps its t to 0..1.
                graphic.color = Color.Lerp(startColor, endColor, animValue);

                yield return null;
            }

            // Removes this tween's own entry once the loop has run to its end.
            if(activeAnimation != null)
            {
                RemoveAnimation(activeAnimation);
            }
        }

        protected IEnumerator AnimateAlpha(CanvasGroup canvasGroup, float targetAlpha, float duration, float delay, ActiveAnimation activeAnimation)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            
            // Catches a CanvasGroup destroyed while waiting out the delay.
            if (!canvasGroup)
            {
                yield break;
            }

            float counter = duration;
            float startAlpha = canvasGroup.alpha;
            // Local copy of the same cached cubic delegate.
            EaseDelegate ease = cubicInOut;
            // Unlike the other coroutines, this do-while writes the alpha at least once before it
            // tests the counter.
            do
            {
                counter -= Time.deltaTime;
                float percent = (duration - counter) / duration;
                float animValue = (float)ease(percent, 0, 1, 1);
                
                if (!canvasGroup)
                {
                    yield break;
                }

                // Mathf.Lerp clamps t, so a final percent above 1 still lands exactly on
                // targetAlpha.
                canvasGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, animValue);

                yield return null;
            } while (counter > 0);

            if (activeAnimation != null)
            {
                RemoveAnimation(activeAnimation);
            }
        }

        protected IEnumerator AnimateAlpha(SpriteRenderer spriteRenderer, float targetAlpha, float duration, float delay, ActiveAnimation activeAnimation)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            // Same destroyed check as the other alpha tweens, here on the SpriteRenderer.
            if (!spriteRenderer)
            {
                yield break;
            }

            float counter = duration;
            Color startColor = spriteRenderer.color;
            Color endColor = startColor;
            endColor.a = targetAlpha;

            while (counter > 0)
            {
                counter -= Time.deltaTime;
                float percent = (duration - counter) / duration;
                float animValue = (float)cubicInOut(percent, 0, 1, 1);

                if (!spriteRenderer)
                {
                    yield break;
                }

                // As with Graphic, only alpha differs between the two colours, and Color.Lerp
                // clamps at the end.
                spriteRenderer.color = Color.Lerp(startColor, endColor, animValue);

                yield return null;
            }

            if (activeAnimation != null)
            {
                RemoveAnimation(activeAnimation);
            }
        }

        protected IEnumerator AnimateAlpha(MeshRenderer meshRenderer, float targetAlpha, float duration, float delay = 0)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            if (!meshRenderer)
            {
                yield break;
            }

            float counter = duration;
            // Renderer.material gives this renderer its own material instance, so the fade touches
            // only this renderer and not others sharing the material.
            Color startColor = meshRenderer.material.color;
            Color endColor = startColor;
            endColor.a = targetAlpha;

            // With a duration of zero or less this loop never runs and the colour stays as it was.
            while (counter > 0)
            {
                counter -= Time.deltaTime;
                float percent = (duration - counter) / duration;
                float animValue = (float)cubicInOut(percent, 0, 1, 1);

                if (!meshRenderer)
                {
                    yield break;
                }

                meshRenderer.material.color = Color.Lerp(startColor, endColor, animValue);

                yield return null;
            }
        }
        #endregion

        #region Anchor Animations
        public static void Anchor(RectTransform rectTransform, Vector2 targetAnchorMax, Vector2 targetAnchorMin, float duration, float delay = 0)
        {
            // StartCoroutine runs the iterator up to its first yield inside this call. With no
            // delay, the first anchor update happens immediately.
            Instance.StartCoroutine(Instance.AnimateAnchor(rectTransform, targetAnchorMax, targetAnchorMin, duration, delay));
        }

        protected IEnumerator AnimateAnchor(RectTransform rectTransform, Vector2 targetAnchorMax, Vector2 targetAnchorMin, float duration, float delay = 0)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            float counter = duration;
            // Both start anchors are read after the delay, so changes made during the delay become
            // the tween's starting point.
            Vector2 startAnchorMax = rectTransform.anchorMax;
            Vector2 startAnchorMin = rectTransform.anchorMin;

            while (counter > 0)
            {
                counter -= Time.deltaTime;
                float percent = (duration - counter) / duration;
                float animValue = (float)cubicInOut(percent, 0, 1, 1);
                // anchorMax and anchorMin use the same eased value, so the two anchors move in
                // step and arrive together.
                rectTransform.anchorMax = Vector2.Lerp(startAnchorMax, targetAnchorMax, animValue);
                rectTransform.anchorMin = Vector2.Lerp(startAnchorMin, targetAnchorMin, animValue);
                yield return null;
            }
        }
        #endregion
        #region Pivot Animations

        public static void Pivot(RectTransform rectTransform, Vector2 targetPivot, float duration, float delay = 0)
        {
            // Untracked like Anchor: a second Pivot call on the same RectTransform runs alongside
            // the first.
            Instance.StartCoroutine(Instance.AnimatePivot(rectTransform, targetPivot, duration, delay));
        }

        protected IEnumerator AnimatePivot(RectTransform rectTransform, Vector2 targetPivot, float duration, float delay = 0)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            float counter = duration;
            Vector2 startPivot = rectTransform.pivot;

            while (counter > 0)
            {
                counter -= Time.deltaTime;
                float percent = (duration - counter) / duration;
                float animValue = (float)cubicInOut(percent, 0, 1, 1);
                // Vector2.Lerp clamps t, so the overshooting final percent still ends exactly on
                // targetPivot.
                rectTransform.pivot = Vector2.Lerp(startPivot, targetPivot, animValue);
                yield return null;
            }
        }
        #endregion

        #region Position Animations

        public static void AnchoredPosition(RectTransform rectTransform, Vector3 targetPos, float duration, float delay = 0)
        {
            // Shares AnimType.Position with Position and LocalPosition, so any of these three
            // replaces another on the same object.
            var animation = new ActiveAnimation(rectTransform.gameObject, AnimType.Position);
            // No ActiveAnimation is passed to this coroutine, so its entry is not removed when it
            // finishes. It stays in the list until a later Position-type call or a stop removes
            // it.
            var coroutine = Instance.AnimateAnchoredPosition(rectTransform, targetPos, duration, delay);
            animation.anim = coroutine;
            Instance.StartAnimation(animation);
        }

        private IEnumerator AnimateAnchoredPosition(RectTransform rectTransform, Vector3 targetPos, float duration, float delay)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            
            if(!rectTransform)
            {
                yield break;
            }

            float counter = duration;
            // anchoredPosition is a Vector2, so it widens to a Vector3 with z = 0. When the Lerp
            // result is assigned back, its z is dropped.
            Vector3 startPos = rectTransform.anchoredPosition;
            while (counter > 0)
            {
                counter -= Time.deltaTime;
                float percent = (duration - counter) / duration;
                float animValue = (float)cubicInOut(percent, 0, 1, 1);
                
                if (!rectTransform)
                {
                    yield break;
                }

                rectTransform.anchoredPosition = Vector3.Lerp(startPos, targetPos, animValue);
                
                yield return null;
            }
        }

        public static void AnchoredPositionY(RectTransform rectTransform, float targetY, float duration, float delay = 0)
        {
            // Untracked, so it does not stop a running AnchoredPosition tween on the same object;
            // each frame only y is written here.
            Instance.StartCoroutine(Instance.AnimateAnchoredPositionY(rectTransform, targetY, duration, delay));
        }

        private IEnumerator AnimateAnchoredPositionY(RectTransform rectTransform, float targetY, float duration, float delay)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            if (!rectTransform)
            {
                yield break;
            }

            float counter = duration;
            float startY = rectTransform.anchoredPosition.y;

            while (counter > 0)
            {
                counter -= Time.deltaTime;
                float percent = (duration - counter) / duration;
                float animValue = (float)cubicInOut(percent, 0, 1, 1);

                if (!rectTransform)
                {
                    yield break;
                }

                // x is re-read every frame, so x changes made by other code during the tween are
                // kept and only y is driven.
                float currentX = rectTransform.anchoredPosition.x;
                rectTransform.anchoredPosition = new Vector2(currentX, Mathf.Lerp(startY, targetY, animValue));

                yield return null;
            }
        }

        public static void Position(Transform transform, Vector3 targetPos, float duration, float delay = 0)
        {
            // Moves in world space; it uses the same AnimType as the local-space tweens.
            var animation = new ActiveAnimation(transform.gameObject, AnimType.Position);
            var coroutine = Instance.AnimatePosition(transform, targetPos, duration, delay, animation);
            animation.anim = coroutine;
            Instance.StartAnimation(animation);
        }

        private IEnumerator AnimatePosition(Transform transform, Vector3 targetPos, float duration, float delay, ActiveAnimation activeAnimation)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            if (!transform)
            {
                yield break;
            }

            float counter = duration;
            // The start is taken after the delay, so a move made during the delay becomes the
            // starting point.
            Vector3 startPos = transform.position;

            while (counter > 0)
            {
                counter -= Time.deltaTime;
                float percent = (duration - counter) / duration;
                float animValue = (float)cubicInOut(percent, 0, 1, 1);

                if (!transform)
                {
                    yield break;
                }

                transform.position = Vector3.Lerp(startPos, targetPos, animValue);

                yield return null;
            }

            if(activeAnimation != null)
            {
                RemoveAnimation(activeAnimation);
            }
        }

        public static void LocalPosition(Transform transform, Vector3 targetPos, float duration, float delay = 0)
        {
            // The only entry point that guards its argument; the others read gameObject directly.
            if (transform == null || transform.gameObject == null)
                return;

            var animation = new ActiveAnimation(transform.gameObject, AnimType.Position);
            var coroutine = Instance.AnimateLocalPosition(transform, targetPos, duration, delay, animation);
            animation.anim = coroutine;
            Instance.StartAnimation(animation);
        }

        private IEnumerator AnimateLocalPosition(Transform transform, Vector3 targetPos, float duration, float delay, ActiveAnimation activeAnimation)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            if (!transform)
            {
                yield break;
            }

            float counter = duration;
            // The start is local, relative to the parent, and is read after the delay.
            Vector3 startPos = transform.localPosition;

            while (counter > 0)
            {
                counter -= Time.deltaTime;
                float percent = (duration - counter) / duration;
                float animValue = (float)cubicInOut(percent, 0, 1, 1);

                if (!transform)
                {
                    yield break;
                }

                transform.localPosition = Vector3.Lerp(startPos, targetPos, animValue);

                yield return null;
            }

            // Set the final position exactly when the animation completes
            if (transform)
            {
                // Assigns the exact target after the loop. With a duration of zero or less the
                // loop is skipped, so the object jumps straight to targetPos.
                transform.localPosition = targetPos;
            }

            if(activeAnimation != null)
            {
                RemoveAnimation(activeAnimation);
            }
        }

        public static void PositionXZ(Transform transform, Vector3 targetPos, float duration, float delay = 0, AnimationCurve curve = null)
        {
            // Uses its own AnimType, so it can run together with a PositionY tween on the same
            // object: this one moves x and z while the other drives y.
            var animation = new ActiveAnimation(transform.gameObject, AnimType.PositionXZ);
            var coroutine = Instance.AnimatePositionXZ(transform, targetPos, duration, delay, curve, animation);
            animation.anim = coroutine;
            Instance.StartAnimation(animation);
        }

        private IEnumerator AnimatePositionXZ(Transform transform, Vector3 targetPos, float duration, float delay, 
                                            AnimationCurve curve, ActiveAnimation activeAnimation)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            if (!transform)
            {
                yield break;
            }

            float counter = duration;
            // Both start and target are treated as local positions, not world positions.
            Vector3 startPos = transform.localPosition;

            bool useCurve = curve != null;

            while (counter > 0)
            {
                counter -= Time.deltaTime;
                float percent = (duration - counter) / duration;

                if (!transform)
                {
                    yield break;
                }

                // Keep the current Y position each frame to avoid animation conflicts
                targetPos.y = transform.localPosition.y;
                // Setting both y values to the current y makes the y difference zero, so either
                // branch leaves y where the other code put it.
                startPos.y = transform.localPosition.y;

                Vector3 newPosition = transform.localPosition;

                if (useCurve)
                {
                    float animValue = curve.Evaluate(percent);
                    // This is not clamped, so curve values outside 0..1 place the object before
                    // startPos or past targetPos.
                    newPosition = startPos + (targetPos - startPos) * animValue;
                }
                else
                {
                    float animValue = (float)cubicInOut(percent, 0, 1, 1);
                    newPosition = Vector3.Lerp(startPos, targetPos, animValue);
                }

                transform.localPosition = newPosition;

                yield return null;
            }

            // Set the final position exactly when the animation completes
            if (transform)
            {
                targetPos.y = transform.localPosition.y;
                // The final snap also keeps the current y and sets only x and z exactly.
                transform.localPosition = targetPos;
            }

            if (activeAnimation != null)
            {
                RemoveAnimation(activeAnimation);
            }
        }

        public static void PositionY(Transform transform, float targetY, float endY, float duration, float delay = 0, AnimationCurve curve = null)
        {
            // Unlike PositionXZ, the caller gives two heights: targetY to animate toward and endY
            // to snap to at the end.
            var animation = new ActiveAnimation(transform.gameObject, AnimType.PositionY);
            var coroutine = Instance.AnimatePositionY(transform, targetY, endY, duration, delay, curve, animation);
            animation.anim = coroutine;
            Instance.StartAnimation(animation);
        }

        /// <summary>
        /// Animates moving on the local Y axis, then sets the local Y to endY once the animation completes.
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="targetY">The local y position to animate towards</param>
        /// <param name="endY">The local y position set when the animation completes</param>
        /// <param name="duration"></param>
        /// <param name="delay"></param>
        /// <param name="curve"></param>
        /// <param name="activeAnimation"></param>
        /// <returns></returns>
        private IEnumerator AnimatePositionY(Transform transform, float targetY, float endY, float duration, float delay, 
                                           AnimationCurve curve, ActiveAnimation activeAnimation)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            if (!transform)
            {
                yield break;
            }

            float counter = duration;
            // Get the current local position Y value
            float startY = transform.localPosition.y;
            
            bool useCurve = curve != null;

            while (counter > 0)
            {
                counter -= Time.deltaTime;
                float percent = (duration - counter) / duration;

                if (!transform)
                {
                    yield break;
                }

                Vector3 newPosition = transform.localPosition;

                if (useCurve)
                {
                    float animValue = curve.Evaluate(percent);
                    // Not clamped, so a curve value above 1 overshoots targetY.
                    newPosition.y = startY + (targetY - startY) * animValue;
                }
                else
                {
                    float animValue = (float)cubicInOut(percent, 0, 1, 1);
                    newPosition.y = Mathf.Lerp(startY, targetY, animValue);
                }

                transform.localPosition = newPosition;

                yield return null;
            }

            // Set the final position exactly when the animation completes
            if (transform)
            {
                Vector3 newPosition = transform.localPosition;
                // Example: with targetY 2 and endY 0, the object rises toward 2 and is then set to
                // 0 once the loop ends, even if it was stopped short of 2.
                newPosition.y = endY;

                transform.localPosition = newPosition;
            }

            if (activeAnimation != null)
            {
                RemoveAnimation(activeAnimation);
            }
        }
        #endregion

        #region Scale Animations

        public static void Scale(Transform transform, Vector3 targetScale, float duration, float delay = 0, AnimationCurve curve = null)
        {
            // Scale uses its own AnimType, so it runs alongside position or alpha tweens on the
            // same object.
            var animation = new ActiveAnimation(transform.gameObject, AnimType.Scale);
            var coroutine = Instance.AnimateScale(transform, targetScale, duration, delay, curve, animation);
            animation.anim = coroutine;
            Instance.StartAnimation(animation);
        }

        protected IEnumerator AnimateScale(Transform transform, Vector3 targetScale, float duration, float delay, AnimationCurve curve, ActiveAnimation activeAnimation)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            if (!transform)
            {
                yield break;
            }

            float counter = duration;
            // The start scale is local and is read after the delay.
            Vector3 startScale = transform.localScale;

            EaseDelegate ease = cubicInOut;

            bool useCurve = curve != null;
            while (counter > 0)
            {
                counter -= Time.deltaTime;
                float percent = (duration - counter) / duration;

                if (!transform)
                {
                    yield break;
                }

                if(useCurve)
                {
                    float animValue = curve.Evaluate(percent);
                    // Not clamped: a curve value of 1.2 with start 1 and target 2 gives a scale of
                    // 2.2. The final frame ends on whatever the curve returns for a percent just
                    // above 1.
                    transform.localScale = startScale + (targetScale - startScale) * animValue;
                }
                else
                {
                    float animValue = (float)ease(percent, 0, 1, 1);
                    // Vector3.Lerp clamps, so without a curve the scale ends exactly on
                    // targetScale, although no separate final snap is made.
                    transform.localScale = Vector3.Lerp(startScale, targetScale, animValue);
                }

                yield return null;
            }

            if(activeAnimation != null)
            {
                RemoveAnimation(activeAnimation);
            }
        }
        #endregion
    }
}
