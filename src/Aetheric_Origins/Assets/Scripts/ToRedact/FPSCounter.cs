#region Header
using SolroRel.GridSystem;
using UnityEngine;
#endregion Header

/// <summary>
/// This script displays the current Frames Per Second (FPS) during runtime.
/// The values displayed will be updated related to UPDATE_INTERVAL.
/// </summary>
public class FPSCounter : MonoBehaviour
{
    #region Private Variables
    const float UPDATE_INTERVAL = 0.25f;
    private int frameCount = 0;
    public float dt = 0.0f;//delta time
    public float fps = 0.0f;
    private float _avgFPS = 0.0f;
    private float _totalFPS = 0.0f;
    private int _ticks = 0;
    private string displayString = string.Empty;
    #endregion Private Variables

    #region Monobehaviour Lifecycle
    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        useGUILayout = false;
    }

    void Update()
    {
        frameCount++;
        dt += Time.deltaTime;

        if(dt >= UPDATE_INTERVAL)
        {
            //calculate current Frames Per Second (fps) as a float
            fps = ((float)frameCount) / UPDATE_INTERVAL;

            //reset count and interval
            frameCount = 0;
            dt -= UPDATE_INTERVAL;

            _ticks++;
            _totalFPS += fps;
            _avgFPS = _totalFPS / (float)_ticks;
            if(_ticks >= 10)
            {
                _ticks = 0;
                _totalFPS = 0.0f;
            }

            displayString = string.Format("FPS: {0}", _avgFPS.ToString("00.0"));
        }

    }

    private void OnGUI()
    {
        //display current fps value on screen
        GUI.Label(new Rect(Screen.width - 72, 6, 72, 24), displayString);
    }
    #endregion Monobehaviour Lifecycle
}
