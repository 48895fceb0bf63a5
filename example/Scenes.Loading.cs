/*
 * Builds the loading scene: a background image, a logo with a placeholder sprite, and a tile-info
 * element holding two labels. A Loader object's AsyncLoadScene component is handed each of these
 * by field name through Set.
 */
using SolroRel;
using UnityEngine;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The loading scene: the tile's name, description and image while the next scenes load.</summary>
        static void BuildLoading()
        {
            var canvas = Canvas();
            var background = Element("Background", canvas, 0, 300, 800, 600).AddComponent<UnityEngine.UI.Image>();
            var logo = Element("Logo", canvas, 300, 300).AddComponent<UnityEngine.UI.Image>();
            logo.sprite = Placeholder("Game Logo");
            var tileInfo = Element("Tile Info", canvas, 300, 200);
            // Both labels start with empty text and sit under the tile-info element, which is
            // handed over on its own as _tileInfoObject.
            new GameObject("Loader").AddComponent<AsyncLoadScene>()
                .Set("_backgroundImage", background)
                .Set("_logo", logo)
                .Set("_tileInfoObject", tileInfo)
                .Set("_tileName", Label("Tile Name", tileInfo.transform, string.Empty, 300, 200))
                .Set("_tileDescription", Label("Tile Description", tileInfo.transform, string.Empty, 300, 160));
        }
    }
}
