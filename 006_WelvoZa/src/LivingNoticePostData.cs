/// <summary>
/// Holds a notice's name, title, image and id, plus tip code and message.
/// </summary>
public class LivingNoticePostData
{
	public string name;

	public string title;

	public string img;

	public string mgdbId;
	
	public string tip_code;
	
	public string tip_msg;
}
