/*
 * Runs the camp skyscraper screen. Awake finds its widgets by hierarchy path, and Start shows
 * either the construct button or the grayed one. Once Init supplies the building data and event
 * aggregator, the panel shows the level, step progress, next reward and price. A construct click
 * spends gold equal to the computed price and publishes a construct event on the aggregator. After
 * a placement, UpdateUIWhenSuccess animates the bar and returns true when the step target is
 * reached, after which ReceiveReward grants the drop, advances the reward step and saves the data.
 */
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using DG.Tweening;
using game;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// For UI only
/// </summary>
public class CampSkyscraperPanel : BasePanel
{
    private Button _btnClose;

    private Button _btnLeft;

    private Button _btnConstruct;
    private Button _btnInfo;
    private Button _btnConstructGray;

    /// <summary>
    /// Rating effect root; PlayRatingFx picks between its children named "1" and "2".
    /// </summary>
    public GameObject fxRating;
    /// <summary>
    /// Combo counter root with three number texts, one of which PlayComboFx shows depending on
    /// combo size.
    /// </summary>
    public GameObject goCombo;

    private TMP_Text _textPrice;
    private TMP_Text _textIBLvl;
    private TMP_Text _textStepProgress;
    private TMP_Text _textPriceGray;
    private TMP_Text _comboText1;
    private TMP_Text _comboText2;
    private TMP_Text _comboText3;
    private TMP_Text text_cost_buff;
    private TMP_Text text_old;

    // Infinite building data
    private InfiniteBuildingData _ibd;

    // Price of one construction
    private ulong _price;

    private Image _bar;
    private RewardItemNew _reward;
    private RewardItemNew _flyMoney;

    private Tables _tables;
    private PlayerData _pd;
    private PlayerItemData _pid;

    private Animation _rewardAni;
    private Animation _lvlUpAni;

    private TbConstructionInfiniteReward _rewardTable;

    private asap.core.EventAggregator _eventAggregator;

    /// <summary>
    /// Steps needed for the current reward step, read from the reward table at _ibd.StepLvl;
    /// ReceiveReward subtracts it from _ibd.Step, so it must belong to the step level just
    /// completed.
    /// </summary>
    private int target;

    /// <summary>
    /// Every lookup is by hierarchy path, so a renamed or moved child makes Find return null and
    /// the chained GetComponent throw here.
    /// </summary>
    private void Awake()
    {
        // Init btns
        _btnClose = transform.Find("safearea/DownPanel/btn_close").GetComponent<Button>();
        _btnLeft = transform.Find("safearea/DownPanel/btn_left").GetComponent<Button>();
        _btnConstruct = transform.Find("safearea/DownPanel/btn_construct").GetComponent<Button>();
        _btnConstructGray = transform.Find("safearea/DownPanel/btn_construct_gray").GetComponent<Button>();
        fxRating = transform.Find("safearea/MiddlePanel/FX_info_piercing").gameObject;

        _textPrice = transform.Find("safearea/DownPanel/btn_construct/text_cost").GetComponent<TMP_Text>();
        _textPriceGray = transform.Find("safearea/DownPanel/btn_construct_gray/text_cost").GetComponent<TMP_Text>();
        text_cost_buff = transform.Find("safearea/DownPanel/btn_construct/text_cost_buff").GetComponent<TMP_Text>();
        text_old = transform.Find("safearea/DownPanel/btn_construct/text_cost_buff/text_old").GetComponent<TMP_Text>();
        _textIBLvl = transform.Find("top_area/level/icon_grade/text_grade").GetComponent<TMP_Text>();

        _bar = transform.Find("safearea/MiddlePanel/skyscraper_target/bar").GetComponent<Image>();
        _reward = transform.Find("safearea/MiddlePanel/skyscraper_target/reward").GetComponent<RewardItemNew>();
        _btnInfo = transform.Find("top_area/level").GetComponent<Button>();
        _textStepProgress = transform.Find("safearea/MiddlePanel/skyscraper_target/text_progress").GetComponent<TMP_Text>();
        _rewardAni = transform.Find("safearea/MiddlePanel/skyscraper_target").GetComponent<Animation>();
        _lvlUpAni = transform.Find("top_area/particle/fx_ui_campskyscraper_levelup_01 1").GetComponent<Animation>();
        _flyMoney = transform.Find("RewardFlyPanel/reward").GetComponent<RewardItemNew>();
        // Inits
        _pd = GContext.container.Resolve<PlayerData>();
        _tables = GContext.container.Resolve<Tables>();
        _pid = GContext.container.Resolve<PlayerItemData>();
        _rewardTable = GContext.container.Resolve<Tables>().TbConstructionInfiniteReward;

        goCombo = transform.Find("safearea/MiddlePanel/combo").gameObject;
        _comboText1 = goCombo.transform.Find("text_num1").GetComponent<TMP_Text>();
        _comboText2 = goCombo.transform.Find("text_num2").GetComponent<TMP_Text>();
        _comboText3 = goCombo.transform.Find("text_num3").GetComponent<TMP_Text>();
    }

    protected override void Start()
    {
        // Whether construction is allowed decides which of the two construct buttons is visible.
        var isCanSky = GContext.container.Resolve<CampData>().IsCanSkyscraper;
        this._btnConstruct.gameObject.SetActive(isCanSky);
        this._btnConstructGray.gameObject.SetActive(!isCanSky);
        base.Start();
    }

    private void OnClickClose()
    {
        // Closing unloads the current act and moves to the fishing act.
        GContext.Publish(new UnloadActToNextAct(nameof(FishingAct)));
    }

    /// <summary>
    /// Initializes data when infinite building starts
    /// </summary>
    public void Init(InfiniteBuildingData ibd, asap.core.EventAggregator ea)
    {
        // Init has to run before UpdateUIWhenSuccess, ReceiveReward, SetPrice and a construct
        // click, since they all read _ibd or _eventAggregator.
        _ibd = ibd;
        // SetPrice fills the live price labels and _price; the gray button is given the
        // undiscounted base price it returns.
        int basePrice = SetPrice();

        _textPriceGray.text = ConvertTools.GetNumberString(basePrice);
        _textIBLvl.text = _ibd.Lvl.ToString();
        target = _tables.TbConstructionInfiniteReward[_ibd.StepLvl].Step;
        _textStepProgress.text = LocalizationMgr.GetFormatTextValue("UI_CampPanel_9", $"{_ibd.Step}/{target}");
        // The float cast keeps this from being integer division; Step 3 with target 10 gives a
        // fill of 0.3 rather than 0.
        _bar.fillAmount = (_ibd.Step) / (float)target;
        // The reward icon shows the drop for the current step, and its count label is hidden.
        _reward.SetData(_pid.GetItemDataOne(_rewardTable[_ibd.StepLvl].DropID));
        _reward.text_num.gameObject.SetActive(false);

        _eventAggregator = ea;
    }

    /// <summary>
    /// For smooth transitions
    /// </summary>
    /// <returns></returns>
    public async Task<bool> UpdateUIWhenSuccess()
    {
        // Returning false here looks the same to the caller as "target not reached".
        if (_ibd == null)
        {
            Debug.LogError("Infinite building data is null in UI sript.");
            return false; ;
        }

        // The level-up effect is started without awaiting it, so it runs alongside the bar tween.
        _ = PlayLvlUpAnimation();

        // The target is read again from the table because StepLvl may have changed since Init.
        target = _rewardTable[_ibd.StepLvl].Step;

        // Below target, the bar tweens over half a second and the label is updated when the tween
        // completes, but the method returns false at once. For example, Step 7 of 10 tweens toward
        // 0.7.
        if (_ibd.Step < target)
        {
            _bar.DOFillAmount(_ibd.Step / (float)target, 0.5f)
                .onComplete += delegate
                {
                    _textStepProgress.text = LocalizationMgr.GetFormatTextValue("UI_CampPanel_9", $"{_ibd.Step}/{target}");
                };
            // The price is recomputed from _ibd.ConstructPrice and the current buff state.
            SetPrice();
            return false;
        }

        // At or past the target, the label updates immediately and the fill to 1 is awaited, so a
        // caller that then runs ReceiveReward starts from a full bar.
        _textStepProgress.text = LocalizationMgr.GetFormatTextValue("UI_CampPanel_9", $"{_ibd.Step}/{target}");
        await _bar.DOFillAmount(1, 0.5f).AsyncWaitForCompletion();

        return true;
    }

    private async Task PlayLvlUpAnimation()
    {
        // Switching the effect off and then on restarts it, even if it was already showing.
        _lvlUpAni.gameObject.SetActive(false);
        _lvlUpAni.gameObject.SetActive(true);
        await Task.Delay(916);

        // The count starts from the level currently on the label, which must hold a plain integer
        // or int.Parse throws.
        int lvl = int.Parse(_textIBLvl.text);

        // A local int is tweened to _ibd.Lvl over 0.3 s and the label is rewritten on every
        // update; label 4 with Lvl 5 ends showing 5.
        DOTween.To(() => lvl, value => lvl = value, _ibd.Lvl, 0.3f)
            .OnUpdate(() => _textIBLvl.text = lvl.ToString());
    }

    public async Task ReceiveReward()
    {
        // The reward animation plays for a fixed wait before the drop is granted.
        _rewardAni.Play("campskyscraper_target");
        await Task.Delay(1533);

        // This is the drop for the step just completed, read before StepLvl advances below.
        int num = _rewardTable[_ibd.StepLvl].DropID;
        _pid.AddItemByDrop(num);
        GContext.Publish(new ShowData());

        _eventAggregator.Publish(new EventInfiniteBuildingGetReward(num));

        _bar.fillAmount = 0;

        // Excess progress carries over: Step 12 with target 10 leaves 2.
        _ibd.Step -= target;
        _ibd.StepLvl++;
        // Wraps StepLvl into 1..row count. With 5 rows, 5 becomes 6 and (6-1)%5+1 = 1, while 4
        // stays (4-1)%5+1 = 4. The reward table is indexed by these values.
        _ibd.StepLvl = (_ibd.StepLvl - 1) % _rewardTable.DataList.Count + 1; ;
        target = _rewardTable[_ibd.StepLvl].Step;
        _reward.SetData(_pid.GetItemDataOne(_rewardTable[_ibd.StepLvl].DropID));
        _reward.text_num.gameObject.SetActive(false);
        _textStepProgress.text = LocalizationMgr.GetFormatTextValue("UI_CampPanel_9", $"{_ibd.Step}/{target}");
        SetPrice();
        // The data is uploaded only after the step, level and price are all updated.
        _ibd.UploadData();
    }

    /// <summary>
    /// Returns the base price but stores the charged amount in _price. With a weekly construction
    /// cost buff, Param is the fraction removed: base 1000 and Param 0.2 give 800, shown beside the
    /// old price. The cast to ulong drops any fractional part.
    /// </summary>
    private int SetPrice()
    {
        int basePrice = _ibd.ConstructPrice;

        var buffTable = GContext.container.Resolve<BuffDataCenter>().GetWeelyBuffTimeData<ConstructionCost>();
        // A null buff table means no construction cost buff is active.
        bool hasBuff = buffTable != null;
        text_cost_buff.gameObject.SetActive(hasBuff);
        _textPrice.gameObject.SetActive(!hasBuff);

        if (hasBuff)
        {
            text_old.text = ConvertTools.GetNumberString(basePrice);
            _price = (ulong)(basePrice * (1 - buffTable.Param));
            text_cost_buff.text = ConvertTools.GetNumberString(_price);
        }
        else
        {
            _price = (ulong)basePrice;
            _textPrice.text = ConvertTools.GetNumberString(basePrice);
        }

        return basePrice;
    }

    /// <summary>
    /// Async void because it is a button listener. It loads all camp prefabs and then switches to
    /// the build act; if loading fails, it shows the cloud transition panel, whose button switches
    /// to the build act as well.
    /// </summary>
    private async void InBuildAct()
    {
        ILoadResourceService resLoad = GContext.container.Resolve<ILoadResourceService>();
        CampData cData = GContext.container.Resolve<CampData>();
        bool success = await resLoad.Loads(cData.AllPrefabs);
        if (success)
        {
            GContext.Publish(new UnloadActToNextAct(nameof(BuildAct)));
        }
        else
        {
            var view = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            var btn = view.GetComponent<CloudTransitionPanel>();
            btn.SetBtn(true, () => { GContext.Publish(new UnloadActToNextAct(nameof(BuildAct))); });
        }
    }
    /// <summary>
    /// Counts of 1 or less show nothing; 2–5 use the first text, 6–10 the second, and above 10 the
    /// third. The root is switched off and on so its animation restarts on each combo.
    /// </summary>
    public void PlayComboFx(int comboCount)
    {
        if (comboCount <= 1)
        {
            return;
        }
        goCombo.SetActive(false);
        if (comboCount <= 10)
        {
            if (comboCount <= 5)
            {
                _comboText1.text = comboCount.ToString();
                _comboText1.gameObject.SetActive(true);
                _comboText2.gameObject.SetActive(false);
                _comboText3.gameObject.SetActive(false);
            }
            else
            {
                _comboText2.text = comboCount.ToString();
                _comboText1.gameObject.SetActive(false);
                _comboText2.gameObject.SetActive(true);
                _comboText3.gameObject.SetActive(false);
            }
        }
        else
        {
            _comboText3.text = comboCount.ToString();
            _comboText1.gameObject.SetActive(false);
            _comboText2.gameObject.SetActive(false);
            _comboText3.gameObject.SetActive(true);
        }
        goCombo.SetActive(true);
    }

    /// <summary>
    /// Rating 0 shows nothing. Rating 2 enables child "1", rating 1 enables child "2", and any
    /// other value enables neither but still re-shows the root.
    /// </summary>
    public void PlayRatingFx(int rating)
    {
        if (rating == 0)
        {
            return;
        }
        fxRating.gameObject.SetActive(false);
        fxRating.transform.Find("1").gameObject.SetActive(rating == 2);
        fxRating.transform.Find("2").gameObject.SetActive(rating == 1);
        fxRating.gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills the fly widget with item 1002 and the given count, plays the open and then the close
    /// clip with fixed waits, awaits the particle attraction, and publishes a resource event for
    /// that same item once the widget is hidden.
    /// </summary>
    public async Task PlayCashFlyAnimation(int count)
    {
        _flyMoney.gameObject.SetActive(true);
        _flyMoney.SetRewardPopupData(new ItemData(1002, count));
        _flyMoney.GetComponent<Animation>().Play("reward_common_open");
        await Task.Delay(266);
        _flyMoney.GetComponent<Animation>().Play("reward_common_close");
        await Task.Delay(266);
        await _flyMoney.ParticleAttractor();
        _flyMoney.gameObject.SetActive(false);
        GContext.Publish(new ResAddEvent(1002));
    }

    /// <summary>
    /// Listeners are added without clearing existing ones, so calling this twice without
    /// DeactivateBtns makes each click fire twice.
    /// </summary>
    public void ActivateBtns()
    {
        _btnConstruct.onClick.AddListener(OnClickPlay);
        _btnConstructGray.onClick.AddListener(() =>
             ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_77"))
        );
        _btnClose.onClick.AddListener(OnClickClose);
        _btnLeft.onClick.AddListener(InBuildAct);
        _btnInfo.onClick.AddListener(() => UIManager.Instance.ShowUI(UITypes.CampInfoPanel));
    }

    public void DeactivateBtns()
    {
        _btnConstruct.onClick.RemoveAllListeners();
        _btnConstructGray.onClick.RemoveAllListeners();
        _btnClose.onClick.RemoveAllListeners();
        _btnLeft.onClick.RemoveAllListeners();
        _btnInfo.onClick.RemoveAllListeners();
    }
    /// <summary>
    /// The click animation plays whether or not the purchase succeeds.
    /// </summary>
    private void OnClickPlay()
    {
        _btnConstruct.gameObject.GetComponent<Animator>().Play("clicked");
        // The check is inclusive against the discounted _price, so gold 800 with price 800 passes.
        if (_pd.gold >= _price)
        {
            // Removing the listener before spending means one click yields one construct event;
            // clicks do nothing until ActivateBtns wires the button again.
            _btnConstruct.onClick.RemoveAllListeners();
            _pd.SetGold(_pd.gold - _price);
            GContext.Publish(new ResAddEvent(1002));

            _eventAggregator.Publish(new EventInfiniteBuildingConstruct(_price));
        }
        else
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_CampPanel_8"));
        }
    }
}
