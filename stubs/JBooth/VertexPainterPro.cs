// Stand-in for the VertexPainter Pro plug-in (JBooth.VertexPainterPro): a VertexInstanceStream is the component that
// holds the vertex colours painted on one instance of a mesh. The game only finds and removes these components, so
// the stand-in holds nothing.
namespace JBooth.VertexPainterPro
{
    using UnityEngine;

    public class VertexInstanceStream : MonoBehaviour { }
}
