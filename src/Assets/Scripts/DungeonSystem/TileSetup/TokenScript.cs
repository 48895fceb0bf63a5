/*
 * Abstract editor-side base for token markers placed in a tile-setup scene. ExecuteInEditMode lets
 * its callbacks run while editing, and SelectionBase makes a click on any child select this
 * object. Subclasses supply a display name, a scene label and handle drawing.
 */
using UnityEngine;
using SolroRel.DungeonSystem;
using SolroRel.DungeonSystem.TileSetup;
using SolroRel.GridSystem;

namespace SolroRel.DungeonSystem.TileSetup
{
    [ExecuteInEditMode, SelectionBase]
    public abstract class TokenScript : MonoBehaviour
    {
        public GridPoint GridPos
        {
            get
            {
                // World X and Z are rounded to the nearest integer and height is ignored. For
                // example, position (2.6, 5, -1.4) gives grid point (3, -1).
                return new GridPoint(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.z));
            }
        }

        public abstract string DisplayName
        {
            get;
        }

        public abstract string SceneLabelText
        {
            get;
        }

        void Awake()
        {
            // Turns off the GUILayout pass for this behaviour's OnGUI calls.
            useGUILayout = false;
        }

        public abstract void DrawTokenHandles();
    }
}
