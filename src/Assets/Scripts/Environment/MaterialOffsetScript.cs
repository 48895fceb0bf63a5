/*
 * Scrolls a mesh renderer's main texture and detail albedo texture every frame at constant UV
 * speeds set in the inspector, giving effects such as flowing water.
 */
using UnityEngine;

namespace SolroRel.Environment
{
    public class MaterialOffsetScript : MonoBehaviour
    {
        [Header("Mesh Renderer")]
        [SerializeField]
        private MeshRenderer _meshRenderer;

        [Header ("Behaviour"), SerializeField]
        private Vector2 mainTextureOffsetSpeed = new Vector2();

        [SerializeField]
        private Vector2 secondaryTextureOffsetSpeed = new Vector2();

        public MaterialOffsetScript ()
        {

        }

        private void Awake ()
        {
            useGUILayout = false;

            // Falls back to a renderer on the same GameObject. If there is none, Update does
            // nothing.
            if (!_meshRenderer)
            {
                _meshRenderer = GetComponent<MeshRenderer>();
            }
        }

        private void Update()
        {
            if (_meshRenderer)
            {
                // Reading .material gives this renderer its own material instance, so the
                // scrolling doesn't affect other objects that share the material.
                Vector2 mainTextureOffset = _meshRenderer.material.GetTextureOffset("_MainTex");
                // The offset advances by speed × deltaTime, which makes it frame-rate independent.
                // For example, a speed of (0.5, 0) moves 0.5 UV per second, about 0.0083 per frame
                // at 60 fps.
                mainTextureOffset += mainTextureOffsetSpeed * Time.deltaTime;
                _meshRenderer.material.SetTextureOffset("_MainTex", mainTextureOffset);

                Vector2 secondaryTextureOffset = _meshRenderer.material.GetTextureOffset("_DetailAlbedoMap");
                secondaryTextureOffset += secondaryTextureOffsetSpeed * Time.deltaTime;
                _meshRenderer.material.SetTextureOffset("_DetailAlbedoMap", secondaryTextureOffset);
            }
        }
    }
}
