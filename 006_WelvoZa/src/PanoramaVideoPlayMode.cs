using UnityEngine;

/// <summary>
/// 360 panorama on mesh slot 1, with the other slots hidden so only one mesh renders.
/// </summary>
public class PanoramaVideoPlayMode : AbstractPlayMode
{
    public override PlayModeEnum GetPlayMode()
    {
        return PlayModeEnum.Panorama;
    }

    public override void SetMesh()
    {
        Reference.mediaPlayerMeshList[0].SetActive(false);
        Reference.mediaPlayerMeshList[1].SetActive(true);
        Reference.mediaPlayerMeshList[2].SetActive(false);
        Reference.mediaPlayerMeshList[3].SetActive(false);
        Reference.mediaPlayerMeshList[4].SetActive(false);
        videoPlayType.SetPanorama();
        VideoControllerBar videoControllerBar = Reference.videoControllerBar;
        // Lock stays usable and resizing is disabled for panorama video.
        videoControllerBar.lockButton.interactable = true;
        videoControllerBar.sizeButton.interactable = false;
    }
}
