using UnityEngine;

/// <summary>
/// Flat screen on mesh slot 0, with the other slots hidden so only one mesh renders.
/// </summary>
public class NormalVideoPlayMode : AbstractPlayMode
{
    public override PlayModeEnum GetPlayMode()
    {
        return PlayModeEnum.Normal;
    }

    public override void SetMesh()
    {
        Reference.mediaPlayerMeshList[0].SetActive(true);
        Reference.mediaPlayerMeshList[1].SetActive(false);
        Reference.mediaPlayerMeshList[2].SetActive(false);
        Reference.mediaPlayerMeshList[3].SetActive(false);
        Reference.mediaPlayerMeshList[4].SetActive(false);
        videoPlayType.SetNormal();
        VideoControllerBar videoControllerBar = Reference.videoControllerBar;
        // Only the flat screen can be resized; lock stays usable as in the other modes.
        videoControllerBar.lockButton.interactable = true;
        videoControllerBar.sizeButton.interactable = true;
    }
}
