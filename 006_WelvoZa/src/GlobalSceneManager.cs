/*
 * Switches between the outdoor lounge and the theatre scenes by loading or unloading theatre
 * scenes additively and swapping RenderSettings.skybox among four materials. Awake maps the three
 * theatre skybox variants to TheatreSkyboxEnum for later lookups. Entering the second theatre sets
 * a dark theatre skybox and loads the scene. Leaving kills any running skybox fade, starts the
 * unload, destroys the scene's window object and restores the outdoor skybox. The unload operation
 * is kept so WillShowDownloadWindow can wait on it before opening the user-video page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using IxvoRa.Class;
using DispatchMessageType = IxvoRa.Class.PostMessageType;

/// <summary>
/// 场景管理器（包括场景的切换/加载等）
/// </summary>
public class GlobalSceneManager : SingletonMono<GlobalSceneManager>
{

    /// <summary>
    /// 到达播放场景的回调
    /// </summary>
    public   Action OnLoadTheatreSceneComplete;





    /// <summary>
    /// 室外的天空盒
    /// </summary>
    public Material saloonSkyBoxMaterial;

    /// <summary>
    /// 播放场景的天空盒
    /// </summary>
    public Material theatreSkyBoxMaterial;

    /// <summary>
    /// 电视的天空盒
    /// </summary>
    public Material tvSkyBoxMaterial;

    /// <summary>
    /// 另一个更亮的天空盒
    /// </summary>
    public Material theatreSkyBoxMaterial2;

    [HideInInspector]
    public GameObject SaloonSceneRoot;

    /// <summary>
    /// 播放场景的根节点
    /// </summary>
    [HideInInspector]
    public GameObject TheatreSceneRoot;

    private GameObject theatreSceneRoot2th;

    /// <summary>
    /// 异步卸载播放场景2的AsyncOperation对象
    /// </summary>
    private AsyncOperation go;

    private Dictionary<TheatreSkyboxEnum, Material> theatreSkyBoxDic;

    /// <summary>
    /// Builds the lookup used by ChangeTheatreSkybox and ChangeTheatreSkyboxState; Add throws on a
    /// repeated key, so each enum value may appear only once.
    /// </summary>
    private void Awake()
    {
        theatreSkyBoxDic = new Dictionary<TheatreSkyboxEnum, Material>();

        theatreSkyBoxDic.Add(TheatreSkyboxEnum.Theatre, theatreSkyBoxMaterial);

        theatreSkyBoxDic.Add(TheatreSkyboxEnum.TV, tvSkyBoxMaterial);

        theatreSkyBoxDic.Add(TheatreSkyboxEnum.TheatreLight, theatreSkyBoxMaterial2);
    }


    IEnumerator MergeMethodEnumerator()
    {

        yield return SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);

        // Merging moves the objects of the build-index-1 scene into the active scene, so the tag
        // lookup below finds the theatre root there.
        SceneManager.MergeScenes(SceneManager.GetSceneByBuildIndex(1), SceneManager.GetActiveScene());
        //将播放场景根节点赋值给TheatreSceneRoot值
        TheatreSceneRoot = GameObject.FindGameObjectWithTag("TheatreSceneRoot");
        if (OnLoadTheatreSceneComplete != null)
        {
            OnLoadTheatreSceneComplete();
        }

    }


    /// <summary>
    /// 进入播放场景2
    /// </summary>
    IEnumerator MergeMethodEnumerator2th()
    {
        // This scene is not merged, so backSaloon2th can later unload it by name.
        yield return SceneManager.LoadSceneAsync("TheatreScene2th", LoadSceneMode.Additive);

        theatreSceneRoot2th = GameObject.Find("TheatreWindow");
    }




    /// <summary>
    /// 进入播放场景2
    /// </summary>
    public void enterTheatre2th()
    {

        Debug.Log("Enter theatre");
        /// 切掉室外SkyBox，切换到场景天空盒
        ChangeTheatreSkybox(TheatreSkyboxEnum.Theatre);
        // Must come after ChangeTheatreSkybox, which resets exposure to 1; this leaves the theatre
        // skybox fully dark at 0.
        SetTheatreSkyboxExposure(0f);

        StartCoroutine(MergeMethodEnumerator2th());

    }

    /// <summary>
    /// 退出播放场景2
    /// </summary>
    public void backSaloon2th()
    {
        Debug.Log("UnloadTheatreScene");
        /// 这一句是为了停止隐藏时开启的亮天空盒的动画
        ChangeTheatreSkyboxEnd();
        go = SceneManager.UnloadSceneAsync("TheatreScene2th");

        DestroyImmediate(theatreSceneRoot2th);

        // Assigned last so it overrides any skybox that the killed tween's OnComplete or OnKill
        // set.
        RenderSettings.skybox = saloonSkyBoxMaterial;
        Debug.Log("切换到室外场景");


    }

    /// <summary>
    /// 设置播放场景与电视天空盒的曝光度
    /// </summary>
    /// <param name="value"></param>
    public void SetTheatreSkyboxExposure(float value)
    {
        theatreSkyBoxMaterial.SetFloat("_Exposure", value);
        tvSkyBoxMaterial.SetFloat("_Exposure", value);
    }

    /// <summary>
    /// 设置较亮的天空盒的曝光度
    /// </summary>
    /// <param name="value"></param>
    public void SetTheatreHardSkyboxExposure(float value)
    {
        theatreSkyBoxMaterial2.SetFloat("_Exposure", value);
    }

    /// <summary>
    /// 切换播放场景天空盒
    /// </summary>
    /// <param name="theatreSkyboxEnum"></param>
    public void ChangeTheatreSkybox(TheatreSkyboxEnum theatreSkyboxEnum)
    {
        Debug.Log("切换播放场景");
        if (theatreSkyBoxDic == null || !theatreSkyBoxDic.ContainsKey(theatreSkyboxEnum))
        {
            Debug.LogError("theatreSkyBoxDic Error");
            return;
        }

        

        RenderSettings.skybox = theatreSkyBoxDic[theatreSkyboxEnum];
        // Only the theatre and TV materials are reset here; the brighter material keeps its last
        // exposure.
        SetTheatreSkyboxExposure(1f);

    }

    private void OnDestroy()
    {
        // Exposure is written on the shared material assets, so they are put back to 1 when this
        // manager is destroyed.
        SetTheatreSkyboxExposure(1f);
    }

    public Action<bool> ChangeDayLightState;

    /// <summary>
    /// While false, ChangeTheatreSkyboxState does nothing, and a killed darkening tween falls back
    /// to the outdoor skybox.
    /// </summary>
    public bool  canDark = false;

    private float curExposure0f;

    private Tweener tweener;

    public void ChangeTheatreSkyboxState(bool dark)
    {
        if (!canDark)
        {
            return;
        }

        if (dark)
        {
            curExposure0f = 1;
            ChangeDayLightState?.Invoke(true);
            RenderSettings.skybox = theatreSkyBoxDic[TheatreSkyboxEnum.TheatreLight];
            RenderSettings.skybox.SetFloat("_Exposure", curExposure0f);

            // Fades the bright skybox from 1 to 0.2 over 0.5 s, then swaps to the regular theatre
            // skybox; if the tween is killed while canDark is false, the outdoor skybox is
            // restored instead.
            tweener = RenderSettings.skybox.DOFloat(0.2f, "_Exposure", 0.5f).OnComplete(
            () => {
                RenderSettings.skybox = theatreSkyBoxDic[TheatreSkyboxEnum.Theatre];
            }).OnKill(() =>
            {
                if (!canDark)
                {
                    RenderSettings.skybox = saloonSkyBoxMaterial;
                }
            });
        }
        else
        {
            curExposure0f = 0.2f;
            ChangeDayLightState?.Invoke(false);
            RenderSettings.skybox = theatreSkyBoxDic[TheatreSkyboxEnum.TheatreLight];
            RenderSettings.skybox.SetFloat("_Exposure", curExposure0f);

            // Reverse fade from 0.2 up to 1 over 0.5 s, staying on the bright skybox.
            tweener = RenderSettings.skybox.DOFloat(1f, "_Exposure", 0.5f);
        }
    }



    public void ChangeTheatreSkyboxEnd()
    {
        if (tweener != null)
        {
            tweener.Kill();
        }
    }


    /// <summary>
    /// 退出播放场景后进入下载页面
    /// </summary>
    IEnumerator BackSaloon2thToDownload(AsyncOperation asy)
    {
        // WaitUntil polls isDone each frame, so the page opens only after the scene has unloaded.
        yield return new WaitUntil(() => { return asy.isDone; });

        Singleton<WindowManager>.Instance.ShowPage(PageID.UserVideo);
        SingletonMono<MessageCenter>.Instance.DispatchMessage(new ToMyDownloadMessage(), DispatchMessageType.Queued);
    }

    public void WillShowDownloadWindow()
    {

        // go stays null until backSaloon2th has run once, so before any exit nothing is shown.
        if(go == null)
        {
            return;
        }

        StartCoroutine(BackSaloon2thToDownload(go));
    }
}
