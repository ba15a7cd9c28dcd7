/*
 * Half-panorama play mode: SetMesh shows only the third of five media meshes, calls
 * SetHalfPanorama on the play type, and leaves the lock button usable while disabling the size
 * button.
 */
using UnityEngine;

public class HalfPanoramaPlayMode : AbstractPlayMode
{
    public override PlayModeEnum GetPlayMode()
    {
        return PlayModeEnum.HalfPanorama;
    }

    public override void SetMesh()
    {
        Reference.mediaPlayerMeshList[0].SetActive(false);
        Reference.mediaPlayerMeshList[1].SetActive(false);
        Reference.mediaPlayerMeshList[2].SetActive(true);
        Reference.mediaPlayerMeshList[3].SetActive(false);
        Reference.mediaPlayerMeshList[4].SetActive(false);
        videoPlayType.SetHalfPanorama();
        VideoControllerBar videoControllerBar = Reference.videoControllerBar;
        videoControllerBar.lockButton.interactable = true;
        videoControllerBar.sizeButton.interactable = false;
    }
}
