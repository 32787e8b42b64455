/*
 * Lets the player step through the spin multipliers listed for one redirect id in
 * TbEventPartnerMain, capped by what the current ticket count can pay for. Init loads the list and
 * jumps to the highest affordable entry. Each button press advances the index, wraps to the first
 * entry when it runs past the list or past the affordable cap, and switches between the normal and
 * max visuals. GetCurrentMaxMultiplier recomputes largeIdx on every call, and the other methods
 * read that field afterwards. Each press is announced through the aggregator given to Init.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using asap.core;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventPartnerMultiplierController : MonoBehaviour
{
    [SerializeField]
    private TMP_Text _textMultiplier;

    [SerializeField]
    private TMP_Text _textMultiplierMax;

    [SerializeField]
    private Button _btnMultiplier;

    [SerializeField]
    private GameObject _goNormal;

    [SerializeField]
    private GameObject _goMax;
    
    [SerializeField]
    private Animator btnAnimation;

    [SerializeField]
    private float btnReactTime = 0.05f;
    
    
    private int _idx;

    private int _redirectId;

    private int largeIdx;

    private cfg.Tables _tables;

    private List<int> _multiplierList;

    private PlayerItemData _playerItemData;

    private IEventAggregator _eventAggregator;

    public int Multiplier => _multiplierList[_idx];

    private void Awake()
    {
        _btnMultiplier.onClick.AddListener(CycleMultiplierToNext);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="redirectId">次级活动Id</param>
    /// <param name="eventAggregator">事件系统</param>
    public void Init(int redirectId, IEventAggregator eventAggregator)
    {
        _tables = GContext.container.Resolve<cfg.Tables>();
        
        _redirectId = redirectId;

        _playerItemData = GContext.container.Resolve<PlayerItemData>();

        _multiplierList = _tables.TbEventPartnerMain[_redirectId].SpinMag;

        SwitchToNextMax();

        _eventAggregator = eventAggregator;
    }
    

    /// <summary>
    /// 循环倍率
    /// </summary>
    public async void CycleMultiplierToNext()
    {
        // Multiplier is read only after the Count check, so the || short-circuit keeps the
        // incremented index from going out of range.
        _idx++;
        
        int maxMult = GetCurrentMaxMultiplier();
        
        btnAnimation.Play("Pressed");
        
        ToggleMultiplierButtonFunction(false);
        
        //当idx循环到所有倍率的末尾或者所得的倍率大于库存最大可拿到的倍率
        if (_idx >= _multiplierList.Count || Multiplier > maxMult)
        {
            _idx = 0;

            // After wrapping, the max visual is shown only when entry 0 is itself the affordable
            // cap.
            ToggleButtons(largeIdx != 0);
        }
        //判断当前倍率为最大可达倍率
        else if (Multiplier == maxMult)
        {
            ToggleButtons(false);
        }
        //未达到最大可达倍率，显示普通按钮
        else
        {
            ToggleButtons(true);
        }

        _eventAggregator.Publish(new EventPartnerMultiplierChange());

        // The button stays disabled for btnReactTime seconds, so taps during the pressed animation
        // don't advance the index.
        await Task.Delay(TimeSpan.FromSeconds(btnReactTime));
        
        btnAnimation.Play("Normal");
        
        ToggleMultiplierButtonFunction(true);
    }

    /// <summary>
    /// 开启主界面倍率控制按钮
    /// </summary>
    /// <param name="doEnable"></param>
    public void ToggleMultiplierButtonFunction(bool doEnable)
    {
        _btnMultiplier.enabled = doEnable;
    }

    public void SwitchToNextMax()
    {  
        // Called to refresh largeIdx before the index jumps there.
        var maxMult = GetCurrentMaxMultiplier();
        _idx = largeIdx;
        _textMultiplier.text = $"x{_multiplierList[_idx]}";
        _textMultiplierMax.text = $"x{_multiplierList[_idx]}";
        
        ToggleMultiplierButtonFunction(true);
        
        _goNormal.SetActive(false);

        _goMax.SetActive(true);
    }

    /// <summary>
    /// Keeps the last entry whose multiplier times SpinRequire fits in the ticket count. Example:
    /// list [1, 2, 5, 10], SpinRequire 3 and 16 tickets: 3, 6 and 15 fit but 30 doesn't, so it
    /// returns 5 with largeIdx 2. If none fit, it returns entry 0.
    /// </summary>
    private int GetCurrentMaxMultiplier()
    {
        
        var maxMult = _multiplierList[0];
        largeIdx = 0;

        for (int i = 0; i < _multiplierList.Count; i++)
        {
            if (_multiplierList[i] * _tables.TbEventPartnerMain[_redirectId].SpinRequire <= GContext.container. Resolve<EventPartnerData>().TicketCount)
            {
                maxMult = _multiplierList[i];
                largeIdx = i;
            }
        }
        return maxMult;
    }

    private void ToggleButtons(bool doShowNormal)
    {
        if (doShowNormal)
        {
            _goNormal.SetActive(true);
                
            _goMax.SetActive(false);
                
            _textMultiplier.text = $"x{Multiplier}";
        }
        else
        {
            _goNormal.SetActive(false);
                
            _goMax.SetActive(true);
                
            _textMultiplierMax.text = $"x{Multiplier}";
        }
    }
}
