using IxvoRa.Class;
using UnityEngine;
using WelvoZa;
using Xunit;

namespace Tests
{
    public class LiveCardTests
    {
        [Fact]
        public void CardOfAProgrammeToComeOpensTheAppointmentWindowAndBooksIt()
        {
            World.StartApp();
            StartScene.LivePrefabs();
            var settings = ZalteRia.ClassFactory.Instance.dataSetting.CurrentDataSetting();
            World.Serve($"vms-match/v3/staticcache/basic/basic-data/t7-p/{settings.APP_ID}/{settings.TerminalId}/{settings.APP_VERSION_CODE}",
                App.Ok("{'pId':'t7-c','title':'跨年晚会','startTime':4102444800000}"));
            World.Serve("private/uic_new/subscribe-status/t7-c", App.Ok("{'isSubscribe':false}"));
            World.Serve("private/uic_new/add-subscribe", App.Ok("{'count':1}"));
            PlayerPrefs.SetString("SECONDARY_TOKEN_KEY", "{\"userId\":\"u7\",\"userToken\":\"t\"}");
            WindowManager windows = Singleton<WindowManager>.Instance;
            try
            {
                var card = new ContentData { name = "跨年晚会", pID = "t7-p", pics = new PicsModel(), action = new ActionModel { type = "JUMP_INNER_NEW_PAGE", @params = new ActionParamModel() } };
                new RouteAction.SubscribePendant().LiveJump(card);
                World.RunUntilAnswered(() => windows.GetCurrentPageId() == PageID.SubscribeWindow);
                var window = (SubscribeWindow)windows.GetCurrentWindow();
                World.RunUntilAnswered(() => window.SubscribeButton.gameObject.activeSelf);
                Assert.Equal("跨年晚会", window.NameText.text);
                window.SubscribeButton.Press();
                World.RunUntilAnswered(() => window.SubscribeDone.gameObject.activeSelf);
            }
            finally
            {
                PlayerPrefs.DeleteKey("SECONDARY_TOKEN_KEY");
                while (windows.windowStack.Count > 0) windows.GetWindowFromPageID(windows.windowStack.Pop())?.OnWindowDestory();
                EngineLoop.Frame();
            }
        }
    }
}
