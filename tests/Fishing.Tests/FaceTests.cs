using System.Linq;
using asap.core;
using GameCore;
using Xunit;

namespace Fishing.Tests
{
    public class FaceTests
    {
        /// <summary>
        /// The events that open for a new player bring their pop-ups onto the home panel after the
        /// login, one at a time: the album (event 12) shows its theme's album with none of its three
        /// pictures, and once it is closed, the daily tasks (event 13) list the day's three tasks
        /// with their progress; closing that leaves the home panel.
        /// </summary>
        [Fact]
        public void TheHomePanelShowsTheAlbumThenTheDailyTasks()
        {
            Home.Panel();
            // The gift pop-ups come first, lowest pack type first: the Black Friday coupon, the choose-one-of-three pack, the
            // rod selection, the custom selection, the 1A1 and the 1A2 packs (EventPackTests opens each from its home button;
            // closing one there moves the queue on).
            var gifts = new (UIType ui, System.Func<UnityEngine.Component> panel, string close)[]
            {
                (UITypes.BlackFridayPopupPanel, () => UnityEngine.Object.FindObjectOfType<BlackFridayCouponPopupPanel>(), "btnClose"),
                (UITypes.GiftPopupPanel_9, () => UnityEngine.Object.FindObjectOfType<GiftPopupPanel_9>(), "root/btn_close"),
                (UITypes.GiftRodSelectionPopupPanel, () => UnityEngine.Object.FindObjectOfType<GiftRodSelectionPopupPanel>(), "root/btn_close"),
                (UITypes.GiftSelectionPanel, () => UnityEngine.Object.FindObjectOfType<GiftSelectionPackPanel>(), "root/btn_close"),
                (UITypes.GiftPopupPanel_10, () => UnityEngine.Object.FindObjectOfType<GiftPopupPanel_10_sub>(), "btn_close"),
                (UITypes.GiftPopupPanel_11, () => UnityEngine.Object.FindObjectOfType<GiftPopupPanel_11_sub>(), "btn_close"),
            };
            for (int i = 0; i < gifts.Length; i++)
            {
                var gift = gifts[i];
                Session.RunUntil(() => gifts.Skip(i).Any(g => UIManager.Instance.IsShowingUI(g.ui)) || UIManager.Instance.IsShowingUI(UITypes.FishingAlbumPanel));
                if (UIManager.Instance.IsShowingUI(gift.ui))
                    Home.Press(gift.panel(), gift.close, () => !UIManager.Instance.IsShowingUI(gift.ui));
            }
            var album = Home.Shown<FishingAlbumPanel>();
            Assert.NotNull(album);
            Session.RunUntil(() => false, 5);
            Assert.Equal("0/3", album.text_progress.text);
            Assert.Single(album.content.GetComponentsInChildren<AlbumItem>(), item => item.gameObject.activeSelf);
            Home.Press(album, "root/btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.FishingAlbumPanel));

            var tasks = Home.Shown<EventDailyTaskPopupPanel>();
            Assert.NotNull(tasks);
            Session.RunUntil(() => false, 5);
            var taskData = GContext.container.Resolve<TaskData>();
            Assert.Equal(new[] { 1, 2, 3 }, taskData.TaskList);
            var rows = tasks.GetComponentsInChildren<DailyTaskItem>();
            var needs = new[] { 3, 10, 5 };
            for (int i = 0; i < rows.Length; i++)
            {
                var item = taskData.TaskDic[taskData.TaskList[i]];
                if (item.state == 0)
                    Assert.Equal($"{item.count}/{needs[i]}", rows[i].transform.Find("normal/bg_bar/text_progress").GetComponent<TMPro.TMP_Text>().text);
            }
            Assert.Equal(3, rows.Length);
            Home.Press(tasks, "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.EventDailyTaskPopupPanel));
            Assert.True(UIManager.Instance.IsShowingUI(UITypes.HomePanel));
        }
    }
}
