/*
 * Drives one clickable heist tile: SetData fills its icon and looks up its reward, a click hands
 * the tile to whoever set the action, and OnSuccess picks the reaction from the configured item
 * type. The tile counts as master from Start until PlayAni first runs, and only a master tile runs
 * the reward popup and particle sequence. This means a type 1 item pays out at most once, and only
 * if no earlier success animation has played on it.
 */
using asap.core;
using DG.Tweening;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class BankHeistItem : MonoBehaviour
{
    Image icon;
    Button btn;

    public cfg.HeistItem heistItem;

    public System.Action<BankHeistItem> action;

    public bool isMaster;

    Animation anim;

    ItemData itemData;
    private RewardItemNew rewardItemNew;

    void Awake()
    {
        icon = transform.Find("icon").GetComponent<Image>();
        btn = transform.GetComponent<Button>();
        anim = transform.GetComponent<Animation>();
        rewardItemNew = transform.Find("reward").GetComponent<RewardItemNew>();
    }

    void Start()
    {
        btn.onClick.AddListener(OnClickBtn);

        isMaster = true;
    }
    /// <summary>
    /// The reward is scaled in place on the returned item data, e.g. a count of 5 with multiple 3
    /// becomes 15. A RewardID of 0 or less, or no item found, leaves itemData unset.
    /// </summary>
    public void SetData(cfg.HeistItem heistItem, int multiple)
    {
        this.heistItem = heistItem;

        GContext.container.Resolve<IUIService>().SetImageSprite(icon, heistItem.Icon, BasePanel.PanelName);
        if (heistItem.RewardID > 0)
        {
            itemData = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(heistItem.RewardID, 0);
            if (itemData != null)
            {
                itemData.count *= multiple;
            }
        }
    }

    public void PlayAni()
    {
        isMaster = false;

        anim.Play();
    }

    void OnClickBtn()
    {
        // Disabling the button stops further clicks from invoking the action again. Nothing in
        // this class turns it back on.
        btn.enabled = false;

        action?.Invoke(this);
    }

    /// <summary>
    /// Opens the reward popup, waits 0.34 s, then awaits the close animation before running the
    /// particle attractor. Because the method is async void, callers do not wait for it.
    /// </summary>
    async void GetReward()
    {
        rewardItemNew.SetRewardPopupData(itemData, false);
        rewardItemNew.PlayOpen(false);
        await Awaiters.Seconds(0.34f);
        await rewardItemNew.PlayClose();
        await rewardItemNew.ParticleAttractor(false);
    }

    public void OnGetAdditional()
    {
        if (isMaster)
        {
            GetReward();
        }

        PlayAni();
    }

    public void OnOrdinarySuccess()
    {
        PlayAni();
    }

    public void EndBomb()
    {
        PlayAni();
    }

    public void OnSuccess()
    {
        // Type 0 is an ordinary success, 1 grants the additional reward and 2 ends the tile as a
        // bomb. Any other type does nothing.
        switch (heistItem.Type)
        {
            case 0:
                OnOrdinarySuccess();
                break;
            case 1:
                OnGetAdditional();
                break;
            case 2:
                EndBomb();
                break;
            default:
                break;
        }
    }
}
