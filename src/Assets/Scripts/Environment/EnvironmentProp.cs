/*
 * Lets a prop deactivate a chosen list of GameObjects, either in Awake when hidePartsOnAwake is
 * set, or whenever other code calls HideParts.
 */
using UnityEngine;

namespace SolroRel.Environment
{
    public class EnvironmentProp : MonoBehaviour
    {
        [Tooltip("If true, we will hide all parts on awake.")]
        public bool hidePartsOnAwake;

        [Tooltip("If true, we will hide all parts when gameplay begins.")]
        public bool hidePartsOnGameStart = true;

        [Header("Parts to Hide")]
        [Tooltip("This is an array of gameobjects that will be hidden.")]
        public GameObject[] partsToHide = new GameObject[0]; 

        public EnvironmentProp()
        {

        }

        void Awake()
        {
            useGUILayout = false;
            if (hidePartsOnAwake)
            {
                HideParts();
            }
        }
        
        public void HideParts()
        {
            // Each entry must be assigned. An empty slot makes SetActive throw, and the loop stops
            // at that entry.
            for (int i = 0; i < partsToHide.Length; i++)
            {
                partsToHide[i].SetActive(false);
            }
        }
    }
}
