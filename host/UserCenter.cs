// The start example's part for the user centre (我的): the prefab content its code reads.
using UnityEngine;
using UnityEngine.UI;

public static partial class StartScene
{
    /// <summary>The user centre prefab's content that the blank placeholder lacks: a Button on the avatar,
    /// the level-up button's Text, the member badge sprites (two of each), the member button's inner button.</summary>
    public static void UserCenterPrefab()
    {
        UserCenterWindow window = Resources.Load<UserCenterWindow>("Window/UserCenterWindow");
        window.UserIcon.gameObject.AddComponent<Button>();
        new GameObject("Text", typeof(RectTransform), typeof(Text)).transform.SetParent(window.levelUpButton.transform, false);
        window.spritesMemberIcons1 = new[] { Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero), Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero) };
        window.spritesMemberIcons2 = (Sprite[])window.spritesMemberIcons1.Clone();
        new GameObject("MemberShipButton", typeof(RectTransform), typeof(Image)).transform.SetParent(window.MemberShip_Button.transform, false);
    }
}
