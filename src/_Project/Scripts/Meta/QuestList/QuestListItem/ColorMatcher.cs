using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.QuestList.ListItem
{
    // Intended to base this class' color values on another canvas renderer in the scene
    [RequireComponent(typeof(CanvasRenderer))]
    public class ColorMatcher : UIBehaviour
    {
        #region FIELDS AND PROPERTIES

        private CanvasRenderer _canvasRenderer;
        [SerializeField]
        private CanvasRenderer _canvasRendererToMatch;
        #endregion

        #region METHODS

        protected override void Awake()
        {
            base.Awake();
            _canvasRenderer = GetComponent<CanvasRenderer>();
        }

        // The color will match for the alpha as well as each of the RGB channels
        private void Update()
        {
            _canvasRenderer.SetColor(_canvasRendererToMatch.GetColor());
        }

        #endregion
    }
}
