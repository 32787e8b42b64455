/*
 * Starts a small game from an id. It toggles the bomb visuals (id 12) or the hunting visuals (id
 * 11), then waits one second. It asks, through IsShowGuidance, whether a guide is showing and
 * waits on that guide's task if so. Finally it configures IStageData and switches act: id 11 goes
 * to ShooterFishAct, and any other id goes to SmallGameAct.
 */
using UnityEngine;
using UnityEngine.UI;
using Game;
using game;
using DG.Tweening;
using cfg;
using GameCore;
using asap.core;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

public class EventGamePlayPanel: MonoBehaviour
{
    GameObject bomb;
    GameObject bank;
    GameObject hunting;
    int id;
    bool isReward;

    void Awake()
    {
        bomb = transform.Find("root/bomb").gameObject;
        bank = transform.Find("root/bank").gameObject;
        hunting = transform.Find("root/hunting").gameObject;
        var guidanceService = GContext.container.Resolve<GameCore.GuideDataCenter>();
        guidanceService.InspectTriggerGuide("EventGamePlayPanel");
    }

    public void StartGame(int id, bool isReward = false)
    {
        this.id = id;
        this.isReward = isReward;
        bomb.SetActive(id == 12);
        hunting.SetActive(id == 11);
        Transition();
    }

    /// <summary>
    /// async void, so StartGame returns at once while the delay and guide wait run on.
    /// </summary>
    private async void Transition()
    {
        await Task.Delay(1000);
        IsShowGuidance event1 = new IsShowGuidance();
        GContext.Publish(event1);
        // Handlers set isShow during Publish; when it is true, the tcs task is what delays entry
        // until the guide ends.
        if (!event1.isShow)
        {
            EnterSmallGame();
        }
        else
        {
            await event1.tcs.Task;
            EnterSmallGame();
        }
    }

    private void EnterSmallGame() 
    {
        var stage = GContext.container.Resolve<IStageData>();
		// Stage data is written before the act change is published, so the next act can read it.
		stage.Id = id;
		stage.Type = StageType.SmallGame;
		stage.IsRewardSettlement = isReward;
		if(id == 11) {
            GContext.Publish(new UnloadActToNextAct("ShooterFishAct", null, 0.5f));
        } else {
            GContext.Publish(new UnloadActToNextAct("SmallGameAct", null, 0.5f));
        }
        var tables=GContext.container.Resolve<Tables>();
        // The bot count resets only for reward runs without a new item fish. It also needs either
        // the angling count to have reached the fixed-fish list size or the last map to differ
        // from the first map entry.
        if(GContext.container.Resolve<PlayerFishData>().GetAnglingCount() >= GContext.container.Resolve<ABTestService>().FixedFish.Count 
            || GContext.container.Resolve<PlayerData>().lastMapId != tables.TbMapData.DataList[0].ID){
                // 是新鱼池状态下的钓鱼次数
                if(!GContext.container.Resolve<FishingData>().IsNewItemFish() && isReward) {
                    GContext.container.Resolve<PlayerFishData>().SetBotCount(0);
                }
            }
		GContext.Publish(new OnSoundStateEvent(OnSoundStateEvent.SoundState.smallGame));
        ConvertTools.SetFSBlur(false);
    }
}
