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
        Part("Text", window.levelUpButton.transform, typeof(Text));
        window.spritesMemberIcons1 = Sprites("member", 2);
        window.spritesMemberIcons2 = (Sprite[])window.spritesMemberIcons1.Clone();
        Part("MemberShipButton", window.MemberShip_Button.transform, typeof(Image));
    }
}
