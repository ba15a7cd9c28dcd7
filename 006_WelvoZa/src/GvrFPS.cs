using UnityEngine;

/// <summary>
/// Logs a smoothed FPS value every frame
/// </summary>
public class GvrFPS : MonoBehaviour
{
    private float fps = 90;

    void LateUpdate()
    {
        float timeDelta = Time.unscaledDeltaTime;
        // Weight grows with frame time: at 10 ms it is 0.01 / 0.51, about 0.02, so one spike moves
        // the average only a little.
        float factor = timeDelta / (0.5f + timeDelta);
        float currFPS = 1.0f / timeDelta;
        fps = Mathf.Lerp (fps, currFPS, factor);
        Debug.Log("LQR:fps"+fps);
    }
}
