/*
 * Shows the player's benefit items and a button that leads into the build scene. Awake finds the
 * reward slots and buttons. Start fills one slot per benefit level and subscribes to
 * CurBenefitPanelEvent, so an info popup can tell it was opened from here. OnDisable drops that
 * subscription.
 */
using System;
using asap.core;
using cfg;
using game;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Query object: the publisher sends it blank and a subscriber writes its panel name into
/// panelName.
/// </summary>
public class CurBenefitPanelEvent
{
    public string panelName;
}

public class PlayerGradeBenefitPopupPanel : MonoBehaviour
{
    private RewardItemNew[] rewardItemNews;
    private Button btn_close;
    private Button btn_go;
    private IDisposable disposable;
    private void Awake()
    {
        rewardItemNews = transform.Find("root/info").GetComponentsInChildren<RewardItemNew>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_go = transform.Find("root/btn_go/btn_green").GetComponent<Button>();
    }

    private void Start()
    {
        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.PlayerGradeBenefitPopupPanel);
        });
        
        btn_go.onClick.AddListener(OnGoBuild);

        Tables table = GContext.container.Resolve<Tables>();
        PlayerData playerData = GContext.container.Resolve<PlayerData>();
        for (int i = 0; i < rewardItemNews.Length; i++)
        {
            if(i>=playerData.benefitsLevel.Count)break;
            // Slot i shows item 12001+i at benefitsLevel[i]; for example, slot 2 gets item 12003.
            // Slots past the level count are left unset.
            int id = 12001 + i;
            Item item = table.TbItem.GetOrDefault(id);
            rewardItemNews[i].SetData(item, playerData.benefitsLevel[i],true);   
        }

        disposable = GContext.OnEvent<CurBenefitPanelEvent>().Subscribe((a) =>
        {
            a.panelName = name;
        });

    }

    private async void OnGoBuild()
    {
        CampData campData = GContext.container.Resolve<CampData>();
        // If the camp prefabs load, the build scene opens at once; otherwise a cloud transition
        // panel is shown and its button runs EnterBuild.
        if (await GContext.container.Resolve<ILoadResourceService>().Loads(campData.AllPrefabs))
        {
            EnterBuild();
        }
        else
        {
            (await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel)).GetComponent<CloudTransitionPanel>()
                .SetBtn(true, EnterBuild);
        }
    }

    private void EnterBuild()
    {
        GContext.Publish(new HideHomePanelEvent());
        GContext.Publish(new VibrationData(HapticTypes.Success));
        UIManager.Instance.DestroyUI(UITypes.PlayerGradeBenefitPopupPanel);
        UIManager.Instance.DestroyUI(UITypes.PlayerGradePanel);
        GContext.Publish(new UnloadActToNextAct(nameof(BuildAct),null,0.5f));
    }


    private void OnDisable()
    {
        disposable?.Dispose();
        disposable = null;
    }
}
