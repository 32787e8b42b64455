using asap.core;
using GameCore;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Fishing.Tests
{
    public class CampTests
    {
        /// <summary>
        /// The home panel's building button opens the camp panel; a press of its build button
        /// builds one step of the camp's area, which raises the player's level; its close button
        /// leads back home.
        /// </summary>
        [Fact]
        public void ACampBuildStepRaisesTheLevel()
        {
            Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            var campData = GContext.container.Resolve<CampData>();
            int lv = player.lv, step = campData.AreaStep;
            var building = Object.FindObjectOfType<HomeBuildBtn>().btn_building;
            Home.Press(building, "", () => Object.FindObjectOfType<CampPanel>() != null);
            var camp = Home.Shown<CampPanel>();
            Session.RunUntil(() => false, 10);
            var build = camp.transform.Find("safearea/DownPanel/btn_construct").gameObject;
            Touchscreen.Press(build, new Vector2(540, 200));
            Session.RunUntil(() => false, 2);
            Touchscreen.Release();
            Assert.True(Session.RunUntil(() => player.lv > lv), "the build step did not raise the level");
            var upgrading = typeof(CampPanel).GetField("_isUpgrading", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            Assert.True(Session.RunUntil(() => !(bool)upgrading.GetValue(camp)), "the build step did not finish");
            Home.Press(camp, "safearea/DownPanel/btn_close", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
            // The session is shared: the other tests meet the new player's level and camp again.
            player.SetLv(lv);
            campData.SetCampAreaStep(step.ToString());
            campData.UpdateCurrentData();
        }
    }
}
