/*
 * Pull-to-refresh header that shows a status text and toggles a frame animation as the list is
 * pulled, refreshed, finished and reset. isLoading is set by the start and refresh callbacks and
 * cleared on finish.
 */
using IxvoRa.UI.PullRefresh;
using UnityEngine;
using UnityEngine.UI;

public class SpecialAnimHeader : Header
{
    public FrameAnimationForImage FrameAnimation;
    public Text tips;
    private bool isLoading = false;
    public override int OnFinish()
    {
        isLoading = false;
        tips.text = "";
        // Clears the loading flag and text, and reports 0 to the caller.
        return 0;
    }

    public override void OnRefresh()
    {
        isLoading=true;
        tips.text = "正在加载...";
    }

    public override void OnReset()
    {
        tips.text = "";
        AnimationPlay(false);
    }
    
    
    
    public override void OnScroll(bool finished, int scrolled)
    {
        // Below the Size() threshold, e.g. scrolled 60 with Size 100, the animation runs and the
        // pull prompt shows only while loading. At or past the threshold, and before finishing,
        // the release prompt shows.
        if (!finished && scrolled < Size())
        {
            if(isLoading){
                tips.text = "下拉刷新";
            }
            AnimationPlay(true);
        }
        else if(!finished)
        {
            tips.text = "释放刷新";
        }
    }
    
    public override void OnStart(bool automatic)
    {
        isLoading = true;
        tips.text = "下拉刷新";
        
        AnimationPlay(true);
    }
    
    protected virtual void AnimationPlay(bool play)
    {
        // Null-conditional, so a header without a frame animation still works.
        FrameAnimation?.gameObject.SetActive(play);
    }
}
