// The start example's part for the live pages: the prefab content the appointment window and the live
// broadcast page read.
using UnityEngine;

public static partial class StartScene
{
    /// <summary>The appointment window's bottom anchor (the share and booking bar the notch offset moves);
    /// the live broadcast page's two LIVE现场 cards.</summary>
    public static void LivePrefabs()
    {
        SubscribeWindow subscribe = Resources.Load<SubscribeWindow>("Window/SubscribeWindow");
        Part("LeftBottomAnchor", subscribe.transform);
        LiveBroadcastWindow live = Resources.Load<LiveBroadcastWindow>("Window/LiveBroadcastWindow");
        live.hotRecommedItems.AddRange(Slots<HotRecommedSubItem>(live.transform, 2));
    }
}
