/*
 * Base for play modes: Init stores the theatre window and SetPlayTypeDependence stores the play
 * type. The SetMesh overrides use both, so both calls must come first.
 */
using UnityEngine;

public  abstract class AbstractPlayMode : IVideoPlayMode, IReference<TheatreWindow>
{
    public TheatreWindow Reference { get; set; }

    protected IVideoPlayType videoPlayType = null;

    public abstract PlayModeEnum GetPlayMode();
    public void Init(TheatreWindow reference)
    {
        Reference = reference;
    }
    public abstract void SetMesh();

    public void SetPlayTypeDependence(IVideoPlayType videoPlayType)
    {
        this.videoPlayType = videoPlayType;
    }
}
