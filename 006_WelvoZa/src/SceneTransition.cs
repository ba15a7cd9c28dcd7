/*
 * Runs a fade between scenes. A coroutine first drives the TransitionManager value along the in
 * curve, read from its end back to its start. It then loads a scene additively or unloads it, and
 * the next scene load or unload event drives the value along the out curve. Callbacks fire after
 * the fade-in, when that scene event arrives, and after the fade-out.
 */
using IxvoRa.Class;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransition : SingletonSuperMono<SceneTransition>
{
    public delegate void EventHandler();

    private EventHandler _onSceneLoaded;
    private EventHandler _onStartLoadAnimation;
    public EventHandler _onCompleteLoadAnimation;

    public AnimationCurve _inCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
    public AnimationCurve _outCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
    public float duration = 2f;

    private string _scene = "";

    /// <summary>
    /// Set only once the fade-in has finished and the load or unload has been requested. The first
    /// scene event afterwards clears it, so only that event finishes the transition.
    /// </summary>
    private bool _awaitingScene = false;

    private TransitionManager _transManager = null;

    #region MonoBehaviour Method

    void Start()
    {
        SceneManager.sceneLoaded += OnLoaded;
        SceneManager.sceneUnloaded += OnUnLoaded;
        _transManager = Singleton<TransitionManager>.Instance;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnLoaded;
        SceneManager.sceneUnloaded -= OnUnLoaded;
    }

    /// <summary>
    /// Fires for every scene load, but only the load requested by StartTransition runs the onLoaded
    /// callback and starts a fade-out.
    /// </summary>
    void OnLoaded(Scene scene, LoadSceneMode mode)
    {
        if (!_awaitingScene) return;
        _awaitingScene = false;
        Resources.UnloadUnusedAssets();
        if (_onSceneLoaded != null)
        {
            _onSceneLoaded();
        }
        StartCoroutine(_finishLoading());
    }

    /// <summary>
    /// Takes the same steps as OnLoaded for unloads, so an unload requested with Load false also
    /// ends in a fade-out and the onLoaded callback.
    /// </summary>
    void OnUnLoaded(Scene scene)
    {
        if (!_awaitingScene) return;
        _awaitingScene = false;
        Resources.UnloadUnusedAssets();
        if (_onSceneLoaded != null)
        {
            _onSceneLoaded();
        }
        StartCoroutine(_finishLoading());
    }
    #endregion

    /// <summary>
    /// Each call replaces the stored callbacks and scene name, so a second call before the first
    /// finishes changes what the first one reports.
    /// </summary>
    public void StartTransition(string scene, EventHandler onStartLoad, EventHandler onLoaded, EventHandler onComplete, bool Load = true)
    {
        _onSceneLoaded = onLoaded;
        _onStartLoadAnimation = onStartLoad;
        _onCompleteLoadAnimation = onComplete;
        _scene = scene;
        StartCoroutine(_startLoading(Load));
    }

    private IEnumerator _finishLoading()
    {
        float t = duration;
        while (t > 0)
        {
            // t counts down, so the position read on the curve rises: with a duration of 2 and t
            // at 1.5, the curve is read at 0.25.
            _transManager.UpdateAnimation(TransitionManager.GetValueFromCurve(1 - t / duration, _outCurve));
            t -= Time.deltaTime;
            yield return null;
        }
        _transManager.UpdateAnimation(TransitionManager.GetValueFromCurve(1f, _outCurve));
        yield return null;
        _transManager.EnableTransitions(false);
        yield return null;
        if (_onCompleteLoadAnimation != null) _onCompleteLoadAnimation.Invoke();
    }

    private IEnumerator _startLoading(bool Load = true)
    {
        float t = duration;
        _transManager.EnableTransitions(true);
        while (t > 0)
        {
            _transManager.UpdateAnimation(TransitionManager.GetValueFromCurve(t / duration, _inCurve));
            t -= Time.deltaTime;
            yield return null;
        }
        // The loop's last step used a t above zero, so this sets the exact start of the curve. A
        // duration of 0 skips the loop entirely.
        _transManager.UpdateAnimation(TransitionManager.GetValueFromCurve(0f, _inCurve));
        yield return null;
        if (_onStartLoadAnimation != null) _onStartLoadAnimation.Invoke();
        _awaitingScene = true;
        if (Load)
        {
            AsyncOperation asy = SceneManager.LoadSceneAsync(_scene, LoadSceneMode.Additive);
        }
        else
        {
            SceneManager.UnloadSceneAsync(_scene);
        }

    }

}
