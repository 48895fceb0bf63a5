/*
 * What the camera may track: nothing, the active hero or the active unit.
 */
namespace SolroRel.CameraSystem
{
    public enum CameraFocusSetting : int
    {
        None = 0,
        
        ActiveHero = 1,
        ActiveUnit = 2
    }
}
