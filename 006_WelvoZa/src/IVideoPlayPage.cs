/*
 * Contract for a play page: it receives content and url data, redraws its state, toggles the main
 * menu and handles play and pause.
 */
using WelvoZa;

/// <summary>
/// 播放页: 播放界面管理器把播放数据和按钮操作交给当前页
/// </summary>
public interface IVideoPlayPage
{
    void RefreshVideoContentData(VideoDetailModel videoContent);

    void RefreshVideoUrlInfoData(VideoPlayUrlModel urlInfo);

    void RefreshUIState();

    void ShowMainMenu();

    void HideMainMenu();

    void OnPlayButtonClick();

    void OnPauseButtonClick();

    void ShowVideoPrepareImage(bool isShow);
}
