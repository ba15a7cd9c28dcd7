/// <summary>
/// The THEATRE page: showing it enters the theatre scene, whose TheatreWindow plays the current
/// video (VideoSourceAdapter); hiding it unloads that scene and returns to the saloon.
/// </summary>
public class TheatreWindowEntry : WindowBase
{
    protected override void OnWindowShow()
    {
        gameObject.SetActive(true);
        SingletonMono<GlobalSceneManager>.Instance.enterTheatre2th();
    }

    protected override void OnWindowHide()
    {
        gameObject.SetActive(false);
        SingletonMono<GlobalSceneManager>.Instance.backSaloon2th();
    }
}
