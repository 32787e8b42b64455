/*
 * Unity shop panel with an items tab and a diamonds tab, showing the player's level, energy and
 * diamonds. Tabs change when either toggle turns on or when a lack-of-resource confirm event
 * arrives. Resource-add events for ids 1005 and 1001 refresh the diamond and energy labels from
 * PlayerData. Start's subscriptions go into disposables, and disabling the panel publishes an
 * event to restart the home UI.
 */
using GameCore;
using asap.core;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

public class FishingShopPanel : BasePanel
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
        // Replaces any inspector value with the child at this path; if that child is missing, Find
        // returns null and GetComponent throws.
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();

        // The body is empty, so the value made by GEvent.GameEvent is disposed as soon as it is
        // created.
        using (GEvent.GameEvent("enter_shop"))
        {
        }
    }

    protected override void Start()
    {
        // 监听资源不足确认事件
        GContext.OnEvent<LackOfResourceConfirmEvent>().Subscribe((x) =>
        {
            // The event's state is passed straight to OnSwitchTab, so only 0 or 1 changes the
            // visible tab.
            OnSwitchTab(x.state);
        }).AddTo(disposables);
        // 监听钻石+1event
        GContext.OnEvent<ResAddEvent>().Where(x => x.id == 1005).Subscribe((x) =>
        {
            DiamondAddAnim();
        }).AddTo(disposables);
        // 监听体力+1event
        GContext.OnEvent<ResAddEvent>().Where(x => x.id == 1001).Subscribe((x) =>
        {
            EnergyAddAnim();
        }).AddTo(disposables);
        
        // Set before base.Start runs, so the base class already sees the current panel name.
        oldPanelName = PanelName;
        base.Start();
        
        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.FishingShopPanel);
        });
        
        
        // Only the toggle turning on passes the filter; the toggle turning off sends false and is
        // ignored, so one switch runs OnSwitchTab once.
        tog_item.OnValueChangedAsObservable().Where(x => x).Subscribe(_ =>
        {
            OnSwitchTab(0);
        }).AddTo(disposables);
        
        tog_diamond.OnValueChangedAsObservable().Where(x => x).Subscribe(_ =>
        {
            OnSwitchTab(1);
        }).AddTo(disposables);
        
        var playerData = GContext.container.Resolve<PlayerData>();
        _curDiamond = (int)playerData.diamond;
        _curEnergy = (int)playerData.Energy;
        txt_diamond.text = ConvertTools.GetNumberString2(_curDiamond);
        txt_level.text = playerData.lv.ToString();
        txt_energy.text = ConvertTools.GetNumberString2(_curEnergy);
    }

    private void OnSwitchTab(int scope)
    {
        // Any scope other than 0 or 1 leaves every tab and page as it is.
        if (scope == 0) // 道具类型切换激活标签页
        {
            go_diamond.SetActive(false);
            go_items.SetActive(true);
            
            tab_diamond.SetActive(false);
            tab_items.SetActive(true);
        }
        else if (scope == 1) // 钻石类型切换激活标签页
        {
            go_diamond.SetActive(true);
            go_items.SetActive(false);
            
            tab_diamond.SetActive(true);
            tab_items.SetActive(false);
        }
    }

    private void DiamondAddAnim()
    {
        PlayerData playerData = GContext.container.Resolve<PlayerData>();
        // Rereads the total instead of adding one, so several quick add events still end on the
        // stored value; the label is set directly, with no animation.
        _curDiamond = (int)playerData.diamond;
        txt_diamond.text = ConvertTools.GetNumberString2(_curDiamond);
    }
    
    private void EnergyAddAnim()
    {
        PlayerData playerData = GContext.container.Resolve<PlayerData>();
        _curEnergy = (int)playerData.Energy;
        txt_energy.text = ConvertTools.GetNumberString2(_curEnergy);
    }
    
    private void OnDisable()
    {
        // Runs whenever the panel is disabled, including when the close button destroys it.
        GContext.Publish(new RestartShowHomeUIEvent());
    }


    private async Task WaitForRewardPanel()
    {
        await new WaitForSeconds(.5f);
        RewardPopupData data = new RewardPopupData();
        GContext.Publish(data);
        // tcs is null unless a subscriber sets it, and then the method returns right after
        // publishing.
        if (data.tcs != null) await data.tcs.Task;
    }
}
