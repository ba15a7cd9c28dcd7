/*
 * Fish-eye play mode: SetMesh shows only the fifth media mesh, switches the play type to fish-eye,
 * and enables the lock button but not the size button.
 */
using UnityEngine;

public class FishEyePlayMode : AbstractPlayMode
{
    public override PlayModeEnum GetPlayMode()
    {
        return PlayModeEnum.FishEye;
    }

    public override void SetMesh()
    {
        // Needs at least five entries in mediaPlayerMeshList and a play type already set through
        // SetPlayTypeDependence.
        Reference.mediaPlayerMeshList[0].SetActive(false);
        Reference.mediaPlayerMeshList[1].SetActive(false);
        Reference.mediaPlayerMeshList[2].SetActive(false);
        Reference.mediaPlayerMeshList[3].SetActive(false);
        Reference.mediaPlayerMeshList[4].SetActive(true);
        videoPlayType.SetFishEye();
        VideoControllerBar videoControllerBar = Reference.videoControllerBar;
        videoControllerBar.lockButton.interactable = true;
        videoControllerBar.sizeButton.interactable = false;
    }
}
