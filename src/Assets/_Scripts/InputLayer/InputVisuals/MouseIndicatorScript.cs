/*
 * Drives a ground marker and a cursor sprite pair. SetPos places the marker and turns it on, and
 * Show and Hide turn it on or off. SetToNormal and SetToCrosshair each enable one sprite and
 * disable the other, so exactly one sprite is active after either call.
 */
using UnityEngine;

namespace SolroRel.InputLayer
{
    public class MouseIndicatorScript : MonoBehaviour
    {
        [Header("Mouse Indicator Properties")]
        public GameObject mouseOverIndicator;
        public Transform mouseOverIndicatorTransform;

        public GameObject mouseSpriteNormal;
        public GameObject mouseSpriteCrosshair;
        public MeshRenderer crosshairRenderer;

        private void Awake()
        {
            // Turning off useGUILayout skips Unity's OnGUI layout pass for this component.
            useGUILayout = false;
        }

        public void SetPos(Vector3 pos)
        {
            mouseOverIndicator.SetActive(true);
            // The caller's height is discarded, so the marker always sits at y = 0.02.
            pos.y = 0.02f;
            mouseOverIndicatorTransform.position = pos;
        }

        public void Show()
        {
            mouseOverIndicator.SetActive(true);
        }

        public void Hide()
        {
            mouseOverIndicator.SetActive(false);
        }

        public void SetToNormal()
        {
            mouseSpriteNormal.SetActive(true);
            mouseSpriteCrosshair.SetActive(false);
        }

        public void SetToCrosshair(bool specialAttack = false)
        {
            mouseSpriteNormal.SetActive(false);
            mouseSpriteCrosshair.SetActive(true);
            // The tint is set back to white on every switch to crosshair.
            crosshairRenderer.material.SetColor("_TintColor", Color.white);
        }
    }
}
