/*
 * Shop panel with an items tab, a diamond tab, and header texts for level, energy and diamonds.
 * Start wires the close button, the two tab toggles and several events. A
 * LackOfResourceConfirmEvent switches tab by its state, and a ResAddEvent with id 1005 or 1001
 * starts the diamond or energy count-up. Each count-up first waits for any reward popup task, then
 * tweens the shown number from its cached value to the current PlayerData value.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using GameCore;
using cfg;
using Random = UnityEngine.Random;
using asap;
using asap.core;
using DG.Tweening;
using UniRx;
using DG.Tweening.Plugins.Core.PathCore;
using asap.logic.data;
using asap.services;
using ServerEnum;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class FishingShopPanel_old : BasePanel
{
    public Button btn_close;

    [SerializeField] private GameObject tab_diamond;
    [SerializeField] private GameObject go_diamond;

    [SerializeField] private GameObject tab_items;
    [SerializeField] private GameObject go_items;
    [SerializeField] private Toggle tog_diamond;
    [SerializeField] private Toggle tog_item;

    [SerializeField] private TMP_Text txt_level;
    [SerializeField] private TMP_Text txt_energy;        
    [SerializeField] private TMP_Text txt_diamond;

    private int _curDiamond;
    private int _curEnergy;
    private void Awake()
    {
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        // The GameEvent is created and disposed at once inside the empty using block when the
        // panel wakes.
        using (GEvent.GameEvent("enter_shop", false)){}
    }

    protected override void Start()
    {
       
        GContext.OnEvent<LackOfResourceConfirmEvent>().Subscribe((x) =>
        {
            OnSwitchTab(x.state);
        }).AddTo(disposables);

        GContext.OnEvent<ResAddEvent>().Where((x) => {
            return x.id == 1005;
        }).Subscribe((x) => {
            DiamondAddAnim();
        }).AddTo(disposables);

        GContext.OnEvent<ResAddEvent>().Where((x) => {
            return x.id == 1001;
        }).Subscribe((x) => {
            EnergyAddAnim();
        }).AddTo(disposables);

        oldPanelName = BasePanel.PanelName;
        base.Start();
        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.FishingShopPanel);
        });

        // Only a change to on switches tabs; a toggle turning off does nothing here.
        tog_item.OnValueChangedAsObservable().Where((x) => {
            return x;
        }).Subscribe((e) =>
        {
            OnSwitchTab(0);
        }).AddTo(disposables);
        tog_diamond.OnValueChangedAsObservable().Where((x) => {
            return x;
        }).Subscribe((e) =>
        {
            OnSwitchTab(1);
        }).AddTo(disposables);

        // These cached values are where the count-up tweens start from, and the header shows them
        // until an animation runs.
        var pd = GContext.container.Resolve<PlayerData>();
        _curDiamond = pd.diamond;
        _curEnergy = pd.Energy;
        txt_diamond.text = ConvertTools.GetNumberString2(_curDiamond);
        txt_level.text = pd.lv.ToString();
        txt_energy.text = ConvertTools.GetNumberString2(_curEnergy);

    }


    private void OnDisable()
    {
        // Runs each time the panel is disabled, which in Unity includes when it is destroyed.
        GContext.Publish(new RestartShowHomeUIEvent());
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Scope 0 shows the items tab and scope 1 the diamond tab; any other value changes nothing.
    /// </summary>
    void OnSwitchTab(int scope)
    {
        if (scope == 0)
        {
            go_diamond.SetActive(false);
            go_items.SetActive(true);
            tab_diamond.SetActive(false);
            tab_items.SetActive(true);
        }
        else if (scope == 1)
        {
            go_diamond.SetActive(true);
            go_items.SetActive(false);
            tab_diamond.SetActive(true);
            tab_items.SetActive(false);
        }
    }

    async void DiamondAddAnim()
    {
         await WaitForRewardPanel();

        // Killing the running tween by id first stops two tweens writing _curDiamond at once. The
        // new tween starts from wherever the old one stopped and runs for one second up to
        // PlayerData.diamond.
        DOTween.Kill("text_diamond");
        txt_diamond.text = ConvertTools.GetNumberString2(_curDiamond);
        var end = GContext.container.Resolve<PlayerData>().diamond;
        DOTween.To(() => _curDiamond, x => _curDiamond = x, (int)end, 1.0f).OnUpdate(() =>
        {
            txt_diamond.text = ConvertTools.GetNumberString2(_curDiamond);
        }).SetId("text_diamond"); 
    }

    async void EnergyAddAnim()
    {
        await WaitForRewardPanel();

        // Same pattern as the diamond count-up, using the text_energy tween id and
        // PlayerData.Energy.
        DOTween.Kill("text_energy");
        txt_energy.text = ConvertTools.GetNumberString2(_curEnergy);
        var end = GContext.container.Resolve<PlayerData>().Energy;
        DOTween.To(() => _curEnergy, x => _curEnergy = x, (int)end, 1.0f).OnUpdate(() =>
        {
            txt_energy.text = ConvertTools.GetNumberString2(_curEnergy);
        }).SetId("text_energy");
    }
    /// <summary>
    /// Waits half a second, then publishes a RewardPopupData. If a handler sets tcs, the count-up
    /// waits until that task completes.
    /// </summary>
    private async Task WaitForRewardPanel()
    {
        await new WaitForSeconds(0.5f);
        var rewardPopupData = new RewardPopupData();
        GContext.Publish(rewardPopupData);
        if (rewardPopupData.tcs != null)
        {
            await rewardPopupData.tcs.Task;
        }
    }
}
