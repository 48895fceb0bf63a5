using UnityEngine;
using UnityEngine.EventSystems;

namespace Glossary
{
    /// <summary>
    ///      This class is used to instantiate a glossary window.
    /// </summary>

    public class GlossaryInstantiation : UIBehaviour
    {
        #region Serialized Fields

        /// <summary>
        ///      The window prefab.
        /// </summary>

        [SerializeField] private GameObject _glossaryPrefab;

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        ///      Shows the glossary.
        /// </summary>

        public void ShowGlossary()
        {
            GameObject newGlossary = Instantiate(_glossaryPrefab);
            newGlossary.transform.SetAsLastSibling();
        }
    }
}
