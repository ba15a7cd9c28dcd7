/*
 * Panorama play mode that reports the 8K panorama type: SetMesh shows only the fourth media mesh,
 * calls Set8K on the play type, and keeps the lock button usable while disabling the size button.
 */
using UnityEngine;
/// <summary>
/// 8K
/// </summary>
public class HRPlayMode_360 : AbstractPlayMode
{
    public override PlayModeEnum GetPlayMode()
    {
        return PlayModeEnum._8K_Panorama;
    }

    public override void SetMesh()
    {
        Reference.mediaPlayerMeshList[0].SetActive(false);
        Reference.mediaPlayerMeshList[1].SetActive(false);
        Reference.mediaPlayerMeshList[2].SetActive(false);
        Reference.mediaPlayerMeshList[3].SetActive(true);
        Reference.mediaPlayerMeshList[4].SetActive(false);
        videoPlayType.Set8K();
        VideoControllerBar videoControllerBar = Reference.videoControllerBar;
        videoControllerBar.lockButton.interactable = true;
        videoControllerBar.sizeButton.interactable = false;
    }
}
