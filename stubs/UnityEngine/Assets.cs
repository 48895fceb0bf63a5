// Stand-in for Unity's art assets: blank placeholders that keep only their name and size (a mesh: its number of blend shapes).
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        /// <summary>
        /// Keeps only the size and holds no pixel data, unlike Unity's Texture2D.
        /// </summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
        }
    }

    public sealed class Mesh : Object
    {
        /// <summary>
        /// Settable here; Unity's blendShapeCount is read-only.
        /// </summary>
        public int blendShapeCount { get; set; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        public override string ToString() { return text; }
    }
}
