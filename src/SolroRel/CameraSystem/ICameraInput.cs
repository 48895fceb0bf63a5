/*
 * Camera controls come in pressed/released pairs that bracket a mouse drag or rotation. Scroll and
 * gamepad axis values arrive one call at a time, and zoom is a toggle.
 */
using UnityEngine;

namespace SolroRel.CameraSystem
{
    //Forwards input from GameStateManager to CameraManager
    public interface ICameraInput
    {
        void MouseDragPressed();
        void MouseDragReleased();

        void MouseRotatePressed();
        void MouseRotateReleased();

        void MouseScroll(float mouseWheelAxis);
        void GamepadCameraRotate(Vector2 rotationAxis);
        void GamepadCameraMove(Vector2 panAxis);
        void GamepadZoomToggle();
    }
}
