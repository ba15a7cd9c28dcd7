/*
 * Cubemap playback mode: it reports the Cubemap mode, and SetMesh shows a single mesh before
 * switching the play type to cubemap.
 */
using UnityEngine;

public class CubemapVideoPlayMode : AbstractPlayMode{
    public override PlayModeEnum GetPlayMode()
    {
        return PlayModeEnum.Cubemap;
    }

    public override void SetMesh()
    {
        Reference.mediaPlayerMeshList[0].SetActive(false);
        Reference.mediaPlayerMeshList[1].SetActive(false);
        Reference.mediaPlayerMeshList[2].SetActive(false);
        Reference.mediaPlayerMeshList[3].SetActive(false);
        Reference.mediaPlayerMeshList[4].SetActive(false);
        // Only index 5 stays visible, after indexes 0 to 4 are hidden.
        Reference.mediaPlayerMeshList[5].SetActive(true);
        videoPlayType.SetCubemap();
    }
}
