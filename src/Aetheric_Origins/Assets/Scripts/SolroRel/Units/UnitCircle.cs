#region Header
using SolroRel.GridSystem;
using UnityEngine;
#endregion Header

/// <summary>
/// This script acts as a generic script to provide a suitable UnitCircle object
/// for Unit and Hero object classes handled in the Player namespace.
/// </summary>
namespace SolroRel.Units
{
    #region SERIALIZED FILE - MONOBEHAVIEUR
    /// <summary>
    /// Provides suitable MonoBehaviour behavior for the circle shown beneath an IUnit.
    /// </summary>
    public class UnitCircle : MonoBehaviour
    {
        /// <summary>
        /// Protected, the primary mesh renderer for this UnitCircle instance.
        /// </summary>
        protected MeshRenderer circleRenderer;
        /// <summary>
        /// Protected, the core particle system for this UnitCircle instance.
        /// </summary>
        protected ParticleSystem circleParticle;

        #region Monobehaviour Lifecycle
        // Awake is called when the script instance is being loaded.
        void Awake()
        {
            useGUILayout = false;
            this.circleRenderer = GetComponent<MeshRenderer>();
            this.circleRenderer.material = new Material(this.circleRenderer.material);
            // Also finds the ParticleSystem on disabled child gameObjects.
            this.circleParticle = GetComponentInChildren<ParticleSystem>(true);
        }
        #region IMPLEMENTATIONS
        #region PUBLIC FUNCTIONS
        /// <summary>
        /// Public, Show the circle in a given Color
        /// </summary>
        /// <param name="color">The color the circle will take shape in.</param>
        /// <param name="enableParticle">Whether the circle's ParticleSystem plays.</param>
        public void ShowCircle(Color color, bool enableParticle = false)
        {
            this.gameObject.SetActive(true);

            //      Both the MeshRenderer and ParticleSystem take on the given color.
            this.circleRenderer.material.SetColor("_TintColor", color);

            if(enableParticle)
            {
                circleParticle.Play();
                circleParticle.startColor = color;
            }
            else
            {
                circleParticle.Stop();
                circleParticle.Clear();
            }

        }

        /// <summary>
        /// Public, method to hide and remove this UnitCircle instance's visual components.
        /// </summary>
        public void HideCircle()
        {
            this.gameObject.SetActive(false);
        }
        #endregion PUBLIC FUNCTIONS
        #endregion IMPLEMENTATIONS
        #endregion Monobehaviour Lifecycle
    }
    #endregion SERIALIZED FILE - MONOBEHAVEIUR
}
