/*
 * Shows or hides one combat-zone square and tints it with the given colour at a fixed 25% alpha.
 */
using UnityEngine;

namespace SolroRel.Zones
{
    public class CombatZoneSquare : MonoBehaviour
    {
        public MeshRenderer renderer;
        public bool active;

        public void SetActive (bool active, Color color)
        {
            gameObject.SetActive (active);
            this.active = active;

            // Whatever alpha the caller passes is replaced by 0.25. The caller's Color is a copy,
            // so it is left unchanged.
            color.a = 0.25f;

            renderer.material.SetColor ("_TintColor", color);
        }

        void Awake ()
        {
            useGUILayout = false;
        }
    }
}
