/*
 * Loads and unloads scenes through a singleton that keeps a stack of visited scene names for going
 * back. LoadScene records the current and last scene names, pushes the target and starts an async
 * load in single or additive mode. A busy flag blocks further loads until that load completes, at
 * which point the new scene is made active. Loading MainScene empties the stack first.
 */
using IxvoRa.Class;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using LorroLin;

public class ISceneManager : SingletonSuperMono<ISceneManager>
{
    public const string KEY_LOADED_CALLBACK = "Loaded_Callback";
    /// <summary>
    /// OnLoaded calls this on every sceneLoaded event. It stays set until the next LoadScene
    /// replaces it, so it can run again on later scene loads.
    /// </summary>
    Action m_OnSceneLoaded;

    void Start()
    {
        SceneManager.sceneLoaded += OnLoaded;
        SceneManager.sceneUnloaded += OnUnLoaded;
        SceneStack.Push(SceneName.SplashScene);
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnLoaded;
        SceneManager.sceneUnloaded -= OnUnLoaded;
    }

    SceneName m_CurSceneName;
    /// <summary>
    /// 当前的场景名称
    /// </summary>
    public SceneName CurrentSceneName { get { return m_CurSceneName; } }

    SceneName m_LastSceneName;
    /// <summary>
    /// 上一个场景名称
    /// </summary>
    public SceneName LastSceneName { get { return m_LastSceneName; } }

    LoadModel m_loadmodel;
    
    public LastPlatform lastPlatform;
    public int backVideoType;

    /// <summary>
    /// 返回到上一个界面,并传递数据
    /// </summary>
    /// <param name="args">如果不需要传递数据,可传递null</param>
    public void BackToPreviseScene(Bundle args=null)
    {
        //状态复位
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ChangeScreenRotationMessage(1));

        // The stack must hold the current scene and one below it. For example, with [Splash, A] it
        // pops A, then Splash, and reloads Splash, which pushes Splash back and leaves [Splash].
        if (SceneStack.Count < 2)
            return;
        
        // Pops the current scene and the previous one, because LoadScene pushes it
        // again.
        SceneStack.Pop();
        SceneName sceneName = SceneStack.Pop();
        LoadScene(sceneName, LoadModel.single, args);
    }

    public void LoadScene(SceneName sceneName, LoadModel loadModel, Bundle args = null)
    {
        LoadScene(sceneName, loadModel, args?.Get<Action>(KEY_LOADED_CALLBACK));
    }
    
    public void LoadScene(SceneName sceneName, LoadModel loadModel, Action action)
    {
        // Returns without touching the stack or the name fields while a load is running, or when
        // the enum's name already matches the active scene's name.
        if (m_bLoading || SceneManager.GetActiveScene().name == sceneName.ToString())
            return;

        //加载主界面情况
        if (sceneName == SceneName.MainScene)
            SceneStack.Clear();
        
        m_bLoading = true;
       
        m_LastSceneName = m_CurSceneName;
        m_CurSceneName = sceneName;
        
        m_loadmodel = loadModel;

        SceneStack.Push(sceneName);

        m_OnSceneLoaded = action;
        // OnNextSceneLoaded is the completion hook that clears m_bLoading. The caller's action is
        // stored separately in m_OnSceneLoaded and runs from OnLoaded.
        StartCoroutine(StartLoadScene(sceneName.ToString(), OnNextSceneLoaded));
    }

    AsyncOperation async;
    public System.Collections.Generic.Stack<SceneName> SceneStack = new Stack<SceneName>();
    IEnumerator StartLoadScene(string strLevelName, Action OnSecenLoaded)
    {
        if (m_loadmodel == LoadModel.single)
        {
            async = SceneManager.LoadSceneAsync(strLevelName, LoadSceneMode.Single);
        }
        else
        {
            async = SceneManager.LoadSceneAsync(strLevelName, LoadSceneMode.Additive);
        }

        // If Unity returns no operation, the hook still runs at once, so m_bLoading is cleared and
        // later loads are not blocked.
        if (async == null)
        {
            OnSecenLoaded?.Invoke();
            yield break;
        }

        async.completed += (CloseWindow) =>
        {
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(strLevelName));
            SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new HideSceneObjMessage(false));

            //加载完成后尽快通知资源加载,触发UI加载,加载预发生的广告，如果放在future的话，影响体验
            OnSecenLoaded?.Invoke();
        };

        yield break;
    }

    /// <summary>
    /// Unloads asynchronously. On completion it posts HideSceneObjMessage(true) and then runs
    /// completeAction if one was given. The stack and the name fields are not changed.
    /// </summary>
    public void UnLoadScene(SceneName sceneName, Action completeAction = null)
    {
        AsyncOperation unloadasync = SceneManager.UnloadSceneAsync(sceneName.ToString());
        unloadasync.completed += (t) =>
        {
            SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new HideSceneObjMessage(true));
            if (completeAction != null)
            {
                completeAction();
            }
        };
    }

    bool m_bLoading = false;
    void OnNextSceneLoaded()
    {
        m_bLoading = false;
    }

    /// <summary>
    /// Runs for every scene load, including loads not started here. It frees unreferenced assets
    /// and forces a collection before invoking the stored callback.
    /// </summary>
    private void OnLoaded(Scene scene,UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        if (m_OnSceneLoaded != null)
        {
            m_OnSceneLoaded();
        }
    }

    private void OnUnLoaded(Scene scene)
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    
    public void SetVideoBackData(LastPlatform lastPlatform, int sourcetype)
    {
        this.lastPlatform = lastPlatform;
        this.backVideoType = sourcetype;
        MGPLogger.LogInfo("LastPlatom==" + lastPlatform + " backtype==" + backVideoType);
    }
}
