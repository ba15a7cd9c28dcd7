/*
 * Applies a full-screen shader effect to a set of cameras. TransitionManager gives each camera a
 * Transition component, and each Transition blits the camera image through one shared material
 * using its current value.
 */
using IxvoRa.Class;
using UnityEngine;

public class Transition : MonoBehaviour
{
    /// <summary>
    /// Static, so every Transition shares one material. Each camera sets its own value on it just
    /// before its blit.
    /// </summary>
    public static Material _material;

    private void Start()
    {
        if (_material == null)
        {
            _material = new Material(Shader.Find("SolvodexLauncher/Transition"));
        }
    }

    private float _v = 1f;
    public float GetValue()
    {
        return _v;
    }

    public void SetValue(float t)
    {
        _v = t;
    }
    private void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        _material.SetFloat("value", _v);
        Graphics.Blit(src, dest, _material);
    }
}

public class TransitionManager : Singleton<TransitionManager>
{
    public Camera[] cameras;

    private Transition[] _trans;

    #region MonoBehaviour Method

    private void OnEnable()
    {
        InitTrans();
    }

    #endregion

    /// <summary>
    /// Runs on each enable and skips when no cameras are assigned. A null camera leaves an empty
    /// slot. Added components start disabled until EnableTransitions.
    /// </summary>
    private void InitTrans()
    {
        if (cameras == null)
        {
            return;
        }
        if (cameras.Length == 0)
        {
            return;
        }
        _trans = new Transition[cameras.Length];

        for (int i = 0; i < cameras.Length; i++)
        {
            Camera c = cameras[i];
            if (c == null)
            {
                continue;
            }
            _trans[i] = c.gameObject.GetComponent<Transition>();
            if (_trans[i] == null)
            {
                _trans[i] = c.gameObject.AddComponent<Transition>();
            }
            _trans[i].enabled = false;
        }

    }

    public void UpdateAnimation(float t)
    {
        for (int i = 0; i < _trans.Length; i++)
        {
            _trans[i].SetValue(t);
        }
    }

    /// <summary>
    /// Returns the mean of the current values, e.g. 0.2 and 0.6 give 0.4.
    /// </summary>
    public float GetAverageValueOfTrans()
    {
        float s = 0f;
        for (int i = 0; i < _trans.Length; i++)
        {
            s += _trans[i].GetValue();
        }
        return s / _trans.Length;
    }

    public void EnableTransitions(bool enable)
    {
        if (_trans == null)
        {
            return;
        }
        for (int i = 0; i < _trans.Length; i++)
        {
            _trans[i].enabled = enable;
        }
    }

    /// <summary>
    /// Clamps the time to [0,1] before evaluating, so 1.3 reads the curve at 1.
    /// </summary>
    public static float GetValueFromCurve(float time, AnimationCurve _curve)
    {
        time = Mathf.Clamp01(time);
        return (_curve.Evaluate(time));
    }
}
