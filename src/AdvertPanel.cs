/*
 * Shows the player's gold, energy and ad ticket counts at the top of the advert panel. Start
 * caches each value and shows it, and subscribes to ResAddEvent. When a matching event arrives,
 * the counter waits for any reward popup and then tweens from its cached value to the new total
 * over one second. The close button destroys the panel, and OnDestroy disposes the event
 * subscriptions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using TMPro;
using asap.core;
using GameCore;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Threading.Tasks;

public class AdvertPanel : MonoBehaviour
{

    Button btn_close;

    TMP_Text txt_energy;
    TMP_Text txt_money;
    TMP_Text txt_ticket;

    protected CompositeDisposable disposables = new CompositeDisposable();

    /// <summary>
    /// These hold the values currently on screen, and each tween starts from them.
    /// </summary>
    ulong _curGold;
    int _curEnergy;
    int _curTicket;

    private void Awake()
    {
        txt_ticket = transform.Find("top_area/resource/icon_ticket/text_num").GetComponent<TMP_Text>();        
        txt_energy = transform.Find("top_area/resource/icon_energy/text_num").GetComponent<TMP_Text>();
        txt_money = transform.Find("top_area/resource/icon_money/text_num").GetComponent<TMP_Text>();
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
    }

    void Start()
    {
        PlayerData pd = GContext.container.Resolve<PlayerData>();
        _curGold = pd.gold;
        _curEnergy = pd.Energy;
        _curTicket = GContext.container.Resolve<PlayerShopData>().GetAdticketCount();
        txt_money.text = ConvertTools.GetNumberString2(_curGold);
        txt_energy.text = ConvertTools.GetNumberString2(_curEnergy);
        txt_ticket.text = ConvertTools.GetNumberString2(_curTicket);

        btn_close.onClick.AddListener(() => {
            UIManager.Instance.DestroyUI(UITypes.AdvertPanel);
            });

        // Events with id 1002 drive the gold counter, 1001 the energy counter and 1006 the ticket
        // counter. Each matching event starts a new animation.
        GContext.OnEvent<ResAddEvent>()
                .Where(x => x.id == 1002)
                .Subscribe(x => {
                    GoldAddAnim();
                    }
                ).AddTo(disposables);

        GContext.OnEvent<ResAddEvent>()
                .Where(x => x.id == 1001)
                .Subscribe(x => {
                    EnergyAddAnim();
                    }
                ).AddTo(disposables);

        GContext.OnEvent<ResAddEvent>()
                .Where(x => x.id == 1006)
                .Subscribe(x => {
                    TicketAddAnim();
                    }
                ).AddTo(disposables);

    }

    async void GoldAddAnim()
    {
        await WaitForRewardPanel();

        // Killing the running tween by id stops two events from driving the same counter. The text
        // then snaps to the value reached so far. For example, if the cache is 100 and the new
        // gold is 250, the counter runs from 100 to 250.
        DOTween.Kill("txt_money");
        txt_money.text = ConvertTools.GetNumberString2(_curGold);
        ObscuredULong gold = GContext.container.Resolve<PlayerData>().gold;

        DOTween.To(() =>
        {
            return _curGold;
        }, x => _curGold = x, gold, 1).OnUpdate(() =>
        {
            txt_money.text = ConvertTools.GetNumberString2(_curGold);
        }).SetId("txt_money");

    }

    async void EnergyAddAnim()
    {
        await WaitForRewardPanel();

        // Each counter uses its own tween id, so killing one never stops another counter's tween.
        DOTween.Kill("text_energy");
        txt_energy.text = ConvertTools.GetNumberString2(_curEnergy);
        ObscuredInt engery = GContext.container.Resolve<PlayerData>().Energy;

        DOTween.To(() =>
        {
            return _curEnergy;
        }, x => _curEnergy = x, engery, 1).OnUpdate(() =>
        {
            txt_energy.text = ConvertTools.GetNumberString2(_curEnergy);
        }).SetId("text_energy");
    }

    async void TicketAddAnim() 
    {
        await WaitForRewardPanel();

        DOTween.Kill("text_ticket");
        txt_ticket.text = ConvertTools.GetNumberString2(_curTicket);
        // The ticket total comes from PlayerShopData rather than PlayerData, which matches how
        // Start reads it.
        int ticket = GContext.container.Resolve<PlayerShopData>().GetAdticketCount();

        DOTween.To(() =>
        {
            return _curTicket;
        }, x => _curTicket = x, ticket, 1).OnUpdate(() =>
        {
            txt_ticket.text = ConvertTools.GetNumberString2(_curTicket);
        }).SetId("text_ticket");
    }




    /// <summary>
    /// This waits 0.5 seconds, then publishes an empty RewardPopupData. If a handler sets tcs, it
    /// also waits until that task completes, so the counters move only after the reward popup is
    /// done.
    /// </summary>
    async Task WaitForRewardPanel()
    {
        await new WaitForSeconds(0.5f);
        RewardPopupData popupData = new RewardPopupData();
        GContext.Publish(popupData);
        if(popupData.tcs!=null)
        {
            await popupData.tcs.Task;
        }
    }

    void OnDestroy()
    {
        // This disposes all three ResAddEvent subscriptions together.
        disposables.Dispose();
    }
}
