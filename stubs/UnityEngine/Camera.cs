// Stand-in for UnityEngine.Camera: one fixed top-down projection. Screen pixel (x, y) looks straight down on
// world (x / 100, z = y / 100) from a height of 20, so a ray of the game's usual length (50) reaches the board;
// the camera's own transform does not move it.
namespace UnityEngine
{
    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public sealed class Camera : Behaviour
    {
        public const float PixelsPerUnit = 100f;
        const float Height = 20f;

        public float fieldOfView { get; set; } = 60f;

        /// <summary>The first enabled, active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                    if (camera.enabled && camera.CompareTag("MainCamera")) return camera;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x / PixelsPerUnit, Height, position.y / PixelsPerUnit), Vector3.down);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * PixelsPerUnit, position.z * PixelsPerUnit, Height - position.y);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>Under an overlay canvas a rect's world position is in screen pixels, so the local point is the inverse transform.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
            return true;
        }
    }
}
