using UnityEngine;
using UnityEngine.EventSystems;

namespace Glossary
{
    /// <summary>
    ///      Manages general tasks relating to the glossary window.
    /// </summary>

    public class GlossaryWindowManager : UIBehaviour
    {
        /// <summary>
        ///      Closes the glossary window.
        /// </summary>

        public void CloseWindow()
        {
            Destroy(gameObject);
        }
    }
}
