using System.Linq;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using Proto;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>The function preview (system 106), from the main view's widget.</summary>
    public class FunctionPreviewTests : ExceptionWatch
    {
        /// <summary>
        /// With every system open, the main view's function preview widget names the last preview's opening
        /// (Db/functionPreview 2, of system 53: level 10); its tap opens the preview window on the first
        /// unclaimed one, preview 1 (system 7, 图鉴) with its text and its two prizes, item 1001 and 100 of
        /// currency 1; a prize's tap sends the claim (80/1: preview 1), and the stand-in's answer (80/2: the
        /// prize) moves the window on to preview 2; the prize window follows from the window queue once
        /// the window is closed and a view closes (the task bar's tip).
        /// </summary>
        [Fact]
        public void TheFunctionPreviewClaimsAPreviewsPrize()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, 80);
            Transform widget = MainViewEntryTests.View<MainFunctionPreview>().Transform;
            Assert.True(RpgStart.RunUntil(() => widget.Find("MainArea/task_des_text").GetComponent<Text>().text == "等级10级开启"));
            MainViewEntryTests.Press(widget.name);
            FunctionPreviewWindow window = MainViewEntryTests.Window<FunctionPreviewWindow>();
            Text title = window.Transform.Find("MainArea/PopArea/title_txt").GetComponent<Text>();
            Assert.Equal("图鉴", title.text);
            Assert.Equal("收集古神与宠物，提升属性", window.Transform.Find("MainArea/PopArea/tips_txt").GetComponent<Text>().text);
            Transform[] prizes = window.Transform.Find("MainArea/PopArea/prize_list").Cast<Transform>().ToArray();
            Assert.Equal(new[] { "1", "100" }, prizes.Select(p => p.Find("PrizeNum").GetComponent<Text>().text));
            Assert.False(prizes[0].Find("Get").gameObject.activeSelf);
            int asked = server.Received.Count;
            prizes[0].GetComponent<Button>().onClick.Invoke();
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 80 && r.MessageId == 1)));
            Assert.Equal(new byte[] { 1 }, server.Received.Skip(asked).Last(r => r.ModId == 80 && r.MessageId == 1).Body);
            Assert.True(RpgStart.RunUntil(() => title.text == "低阶挂机"));
            MainViewEntryTests.Back(window);
            MainViewEntryTests.Press("Task_Btn");
            MainViewEntryTests.Back(MainViewEntryTests.Window<CommonPrizeWindow>());
            NoExceptions();
        }
    }
}
