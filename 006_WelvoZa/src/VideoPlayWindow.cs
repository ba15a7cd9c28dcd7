/*
 * Ties the window's lifecycle to the movie scene and the shared media player. Showing loads the
 * scene additively with the window's param, and hiding pauses playback. Resuming restarts
 * playback, refetches the play URL if flagged, and refreshes screen rotation. Destroying the
 * window unloads the scene and stops and resets the player.
 */
#define ENABLE_LOGGER
using UnityEngine;
using DG.Tweening;
using IxvoRa.Class;
using WelvoZa;
using UnityEngine.Events;
using UnityEngine.UI;
using LorroLin;
using RenderHeads.Media.AVProVideo;
using IxvoRa.Method;

public class VideoPlayWindow : WindowBase
{
    public const string VIDEO_TYPE_KEY = "VIDEO_TYPE_KEY";
    public const string LIVE_INFO_KEY = "LIVE_MATCH_INFO_KEY";

    private void Awake()
    {

    }

    void Start()
    {

    }

    public override void OnWindowDestory()
    {
        SingletonSuperMono<ISceneManager>.Instance.UnLoadScene(SceneName.MovieScene);
        Destroy(this.gameObject);
    }

    private void OnDestroy()
    {
        MediaPlayerManager.Instance.CleanPlayerCallBack();
        MediaPlayerManager.Instance.ClearMediaMeshTexture();
        MediaPlayerManager.Instance.Stop();
        MediaPlayerManager.Instance.ResetPlayerMesh();
    }

    protected override void OnWindowHide()
    {
        MGPLogger.LogInfo("Exit Movie scene!");
        MediaPlayerManager.Instance.Pause();
    }
    public override void OnWindowResume()
    {
        MGPLogger.LogInfo("VideoPlayWindow OnWindowResume");
        MediaPlayerManager.Instance.Play();
        if (VideoWindowManager.Instance.needReloadPlayUrl)
        {
            VideoWindowManager.Instance.ReTryGetVideoPlayUrl();
            VideoWindowManager.Instance.needReloadPlayUrl = false;
        }

        VideoWindowManager.Instance.RefreshScreenRotation();
    }
    protected override void OnWindowShow()
    {
        SingletonSuperMono<ISceneManager>.Instance.LoadScene(SceneName.MovieScene, LoadModel.Additive, param);
    }

    public override bool OnBackPressed()
    {
        VideoWindowManager.Instance.Back();
        // Back handling goes to VideoWindowManager, and true is returned whatever that call does.
        return true;
    }
}
