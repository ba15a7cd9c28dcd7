/*
 * Packs the agreement dialog's play and consent flags into a notification named
 * pause_player_show_agreement_dialog; the constructor sets all three fields.
 */
using IxvoRa.Class;

/// <summary>
/// 协议弹框对播放的要求: isPlay 为 true 时继续播放，否则暂停；isAgreeAction 为用户是否同意
/// </summary>
public class ShowAgreementCallbackMessage : AbstractNotificationMessage
{
    public bool isPlay;
    public bool isAgreeAction;

    public ShowAgreementCallbackMessage(bool isPlay, bool isAgreeAction)
    {
        this.messageName = "pause_player_show_agreement_dialog";
        this.isPlay = isPlay;
        this.isAgreeAction = isAgreeAction;
    }
}
