using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Input module of the VR view: the pointer is the input's mouse position (the screen centre in VR
/// mode, see VlaInput), and the focused object is the one the pointer's last raycast hit.
/// </summary>
public class VlaStandaloneInputModule : StandaloneInputModule
{
    public Vector2 MousePosition
    {
        get { return input.mousePosition; }
    }

    private VlaGazeInput gazeInput;

    /// <summary>
    /// The gaze timer of the scene, looked up once; null while the scene has none.
    /// </summary>
    public VlaGazeInput GazeInput
    {
        get
        {
            if (gazeInput == null)
            {
                gazeInput = FindObjectOfType<VlaGazeInput>();
            }
            return gazeInput;
        }
    }

    /// <summary>
    /// Null while the pointer is over nothing.
    /// </summary>
    public GameObject GetCurrentFocusedGameObject()
    {
        PointerEventData pointerData = GetLastPointerEventData(kMouseLeftId);
        if (pointerData == null)
        {
            return null;
        }
        return pointerData.pointerCurrentRaycast.gameObject;
    }
}
