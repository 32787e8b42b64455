/*
 * A home-screen button that shows the partner event's countdown and red point, and opens the event
 * when clicked. OnEnable reads EventPartnerData from the container and hides the button if the
 * event is not active. Otherwise it refreshes the timer and red point every second and hides the
 * button once the remaining time reaches zero. An EventPartnerDataLoaded event turns the object
 * back on, so OnEnable runs again with the data as it stands then. A click blocks home input,
 * loads the event's asset labels and publishes the move to EventPartnerAct.
 */
using System.Threading.Tasks;
using asap.core;
using Cysharp.Threading.Tasks;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 合作活动入口按钮
/// </summary>
public class EventPartnerEntryButton : MonoBehaviour
{
    [SerializeField] TMP_Text _textTimer;
    [SerializeField] Button _btn;
    [SerializeField] CanvasGroup _homeCanvasGroup;
    [SerializeField] Image icon;

    EventPartnerData _data;


    private void Awake()
    {
        // AddTo(this) ends the subscription only when the component is destroyed, so it still
        // fires while the object is inactive and can reactivate it.
        GContext.OnEvent<EventPartnerDataLoaded>().Subscribe(_ => OnDataLoaded()).AddTo(this);
    }

    private void OnEnable()
    {
        _data = GContext.container.Resolve<EventPartnerData>();
        if (!_data.IsEventActivated)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // Filled in at once so the text is not stale during the first second of the interval.
            _textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);

            RedPointManager.Instance.SetRedPointState("Home.Fishbowl", _data.DoNeedRedPoint);

            Observable.Interval(System.TimeSpan.FromSeconds(1)).Subscribe(_ =>
            {
                _textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
                RedPointManager.Instance.SetRedPointState("Home.Fishbowl", _data.DoNeedRedPoint);
                // At zero or below, deactivation stops the countdown; the object stays off until a
                // later data-loaded event reactivates it.
                if (_data.RemainingTime.TotalSeconds <= 0)
                {
                    gameObject.SetActive(false);
                }
            }).AddTo(this);
            
            //冗余保险
            GContext.container.Resolve<IUIService>().SetImageSprite(icon, _data.Icon, "");
        }
    }

    private void Start()
    {
        _btn.onClick.AddListener(() => { EnterEventPartnerAct(); });
    }
    
    async Task EnterEventPartnerAct()
    {
        _homeCanvasGroup.blocksRaycasts = false;

        var suc = await LoadAssetBundle(); //资源加载
        if(suc)
        {
            GContext.Publish<UnloadActToNextAct>(new UnloadActToNextAct("EventPartnerAct", null, 0.5f));
        }
        else
        {
            // On failed load, the transition panel waits for the download of both packs and then
            // publishes the move to EventPartnerAct.
            var ui = await GameCore.UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            CloudTransitionPanel cloudUI = ui.GetComponent<CloudTransitionPanel>();
            // On the failure branch, the publish happens only through the callback handed to the
            // panel, not right away.
            cloudUI.SetBtn(true, () =>
            {
                 GContext.Publish<UnloadActToNextAct>(new UnloadActToNextAct("EventPartnerAct", null, 0.5f));
            });
        }
        _homeCanvasGroup.blocksRaycasts = true;
    }
    
    /// <summary>
    /// Both labels go in a single Loads call, so the one bool covers the two packs together.
    /// </summary>
    async Task<bool> LoadAssetBundle()
    {
        // 加载资源
        var loadResourceService = GContext.container.Resolve<ILoadResourceService>();
        //先确保公共题材资源包加载完
        // The common pack and the event's pack are one download, the one the transition panel
        // follows, so the panel moves on only when both are loaded.
        return await loadResourceService.Loads(new() { "EventPartnerCommonPrefabs", _data.AddressableLabel });
    }

    private async void OnDataLoaded()
    {
        Debug.Log("<color=#2d7cee>[EventPartner]On Loaded.</color>");
        // Activation waits one frame after the event; SetActive(true) then reruns OnEnable, which
        // resolves the data again.
        await Awaiters.NextFrame;
        gameObject.SetActive(true);
    }
}
