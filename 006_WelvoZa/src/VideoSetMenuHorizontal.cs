/*
 * Horizontal settings menu that adds instruction, feedback and collect controls to
 * BaseVideoSetMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoSetMenuHorizontal : BaseVideoSetMenu {
	public Button Instrution_Button;
	public Button FeedBack_Button;
	public IconItem Collect;

	#region overide
	public override void Init ()
	{
		base.Init ();
	}

	private void CheckUserFavorites()
	{
		if (AccountManager.Instance.IsLogin)
		{
			VideoWindowManager.Instance.CheckUserFavorites((hasFavorite) => {
				VideoWindowManager.Instance.SettingController.IsCollected = hasFavorite;
				if (hasFavorite)
				{
					Collect.Name.text = "已收藏";
				}
				else
				{
					Collect.Name.text = "收藏";
				}

				Collect.ChangeSelectState(hasFavorite);
			});
		}
	}

	/// <summary>
	/// Shows the cached collected state at once. For logged-in users it then asks
	/// VideoWindowManager and updates the flag, label and selection in the callback.
	/// </summary>
	public override void Refresh()
	{
		base.Refresh ();
		Collect.ChangeSelectState (VideoWindowManager.Instance.SettingController.IsCollected);

		CheckUserFavorites ();
	}
	#endregion
}
