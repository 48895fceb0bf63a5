#region Header
using System;
using JBooth.VertexPainterPro;
using SolroRel.GridSystem;
using UnityEngine;
#endregion Header

/// <summary>
/// Helps to remove VertexPainter Pro's assets from various prefabs.
/// </summary>
namespace SolroRel
{
    /// <summary>
    /// ExecuteInEditMode makes Start run when the prefab is opened or placed in the editor.
    /// </summary>
    [ExecuteInEditMode]
    public class CleanOffVertexPainter : MonoBehaviour
    {
        #region Monobehaviour Lifecycle
        // Start is called before the first frame update
        void Start()
        {
            VertexInstanceStream[] vertexInstanceStreams = GetComponentsInChildren<VertexInstanceStream>();
            Debug.Log(String.Format("<color=orange>Found {0} VertexInstanceStream to destroy...</color>", vertexInstanceStreams.Length));
            for(int i = 0; i < vertexInstanceStreams.Length; ++i)
            {
                // DestroyImmediate is used because Destroy is deferred and is not allowed in edit
                // mode.
                DestroyImmediate(vertexInstanceStreams[i]);
            }
            // The component removes itself, so the cleanup runs only once.
            DestroyImmediate(this);
        }
        #endregion Monobehaviour Lifecycle
    }
}
