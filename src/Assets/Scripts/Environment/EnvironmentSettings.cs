/*
 * Holds per-scene lighting, reflection, global illumination and fog values from the inspector, and
 * copies them into Unity's global RenderSettings and DynamicGI when PushData is called.
 * EnvironmentController calls PushData on Start. Because the targets are global, the most recent
 * PushData call decides the look for every loaded scene.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SolroRel.Environment
{
    [ExecuteInEditMode]
    public class EnvironmentSettings : MonoBehaviour
    {
        public Material skybox;
        public Light sun;
        /// <summary>
        /// In Flat mode only ambientLight is used. In Trilight mode the sky, equator and ground
        /// colours apply instead.
        /// </summary>
        public AmbientMode ambientMode = AmbientMode.Flat;
        public Color ambientLight = Color.black;
        public float ambientIntensity;
        public Color ambientSkyColor = Color.black;
        public Color ambientEquatorColor = Color.black;
        public Color ambientGroundColor = Color.black;

        public DefaultReflectionMode defaultReflectionMode;
        /// <summary>
        /// Resolution of the default reflection cubemap, applied whatever the reflection mode.
        /// </summary>
        public int defaultReflectionResolution = 128;
        public float reflectionIntensity;
        public int reflectionBounces;

        public float indirectScale;
        public bool synchronousMode;
        public float updateThreshold;

        public bool fog;
        public Color fogColor = Color.grey;
        /// <summary>
        /// Density drives the Exponential and ExponentialSquared modes. Only Linear fog uses the
        /// start and end distances.
        /// </summary>
        public FogMode fogMode = FogMode.ExponentialSquared;
        public float fogDensity = 0.01f;
        public float fogStartDistance;
        public float fogEndDistance;

        /// <summary>
        /// Sets the render settings based on values set in the editor.
        /// </summary>
        public void PushData()
        {
            // Every value is written unconditionally, so the pushed settings fully replace what
            // the previous scene set instead of merging with it.
            RenderSettings.skybox = skybox;
            RenderSettings.ambientMode = ambientMode;
            RenderSettings.ambientLight = ambientLight;
            RenderSettings.ambientIntensity = ambientIntensity;
            RenderSettings.ambientSkyColor = ambientSkyColor;
            RenderSettings.ambientEquatorColor = ambientEquatorColor;
            RenderSettings.ambientGroundColor = ambientGroundColor;

            RenderSettings.defaultReflectionMode = defaultReflectionMode;
            RenderSettings.defaultReflectionResolution = defaultReflectionResolution;
            RenderSettings.reflectionIntensity = reflectionIntensity;
            RenderSettings.reflectionBounces = reflectionBounces;

            // These three settings control realtime global illumination updates.
            DynamicGI.indirectScale = indirectScale;
            DynamicGI.synchronousMode = synchronousMode;
            DynamicGI.updateThreshold = updateThreshold;

            RenderSettings.fog = fog;
            RenderSettings.fogColor = fogColor;
            RenderSettings.fogMode = fogMode;
            RenderSettings.fogDensity = fogDensity;
            RenderSettings.fogStartDistance = fogStartDistance;
            RenderSettings.fogEndDistance = fogEndDistance;
        }
    }
}
