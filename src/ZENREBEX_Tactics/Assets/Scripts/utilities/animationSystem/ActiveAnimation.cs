/*
 * Pairs a GameObject and an animation type with a coroutine that an Animate component starts and
 * stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Selvefen.Animation
{
    public class ActiveAnimation
    {
        public GameObject gameObject;
        public AnimType animType;
        public IEnumerator anim;

        public ActiveAnimation(GameObject gameObject, AnimType animType)
        {
            this.gameObject = gameObject;
            this.animType = animType;
        }

        public void Start(Animate Animate)
        {
            // Does nothing until anim is assigned, or when Animate is null or destroyed. Stop must
            // be given the same Animate that started anim.
            if (anim == null || !Animate) return;
            Animate.StartCoroutine(anim);
        }

        public void Stop(Animate Animate)
        {
            if (anim == null || !Animate) return;
            Animate.StopCoroutine(anim);
        }
    }
}
