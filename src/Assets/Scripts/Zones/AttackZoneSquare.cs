/*
 * Marker for one attack-zone square. It is shown either at 0.6 scale or at full size when
 * highlighted, tinted with a given colour, or hidden. Setup must run after Awake and before either
 * SetActive method, because those methods write to _material.
 */
using UnityEngine;

namespace SolroRel.Zones
{
	public class AttackZoneSquare : MonoBehaviour
	{
        private MeshRenderer _meshRenderer;
        private Material _material;

        public AttackZoneSquare()
        {
            
        }
	
        private void Awake()
        {
            useGUILayout = false;
            _meshRenderer = GetComponentInChildren<MeshRenderer>();
        }

        public void Setup()
        {
            // The material is copied so that each square's tint is its own.
            _material = new Material(_meshRenderer.material);
            _meshRenderer.material = _material;
        }

        public void SetActiveNormal(Color color)
        {
            gameObject.SetActive(true);
            _material.SetColor("_TintColor", color);
            transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }

        public void SetActiveHighlighted(Color color)
        {
            gameObject.SetActive(true);
            _material.SetColor("_TintColor", color);
            transform.localScale = Vector3.one;
        }

        public void Hide()
        {
            // The scale is reset before hiding so that the next show starts from normal size.
            transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            gameObject.SetActive(false);
        }
	}
}
