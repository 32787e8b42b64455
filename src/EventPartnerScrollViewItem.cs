/*
 * Recycled scroller cell for one player row in the partner lists: recommendations, friends,
 * invitations to accept and the player's own invitations. Init redraws the cell from a
 * ScrollViewItemInfo and keeps it in _info. The buttons publish accept, invite or ignore messages
 * carrying that info through the shared EventPartnerAct aggregator. Title rows are drawn by a
 * separate cell type and are refused here.
 */
using System;
using EnhancedUI.EnhancedScroller;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventPartnerScrollViewItem: EnhancedScrollerCellView
{
    /// <summary>
    /// Guards listener setup so a reused cell registers each button handler once, not once per
    /// Init.
    /// </summary>
    private bool _isNew = true;
    public TMP_Text textName;
    public TMP_Text textLvl;
    public TMP_Text textBtnYes;
    public TMP_Text textState;
    public TMP_Text textTime;
    public Head avatar;
    public Button btnNo;
    public Button btnYes;
    public GameObject iconLoadingGo;
    public GameObject btnGrayGo;
    public GameObject timeGo;
    private string _playfabId;
    private const string AcceptKey = "UI_EventPartnerFishbowlPanel_18";
    private const string InviteKey = "UI_EventPartnerFishbowlPanel_17";
    
    /// <summary>
    /// Row kind; it decides which buttons, button text, login time and full-state text Init shows.
    /// </summary>
    public enum EScrollViewType
    {
        Title,
        Recommendation,
        Friend,
        Partner2Accept,
        MyInvitation
    }

    public class ScrollViewItemInfo: IEquatable<ScrollViewItemInfo>
    {
        public EScrollViewType Type;
        public string PlayfabId;
        public string AvatarUrl;
        public string DisplayName;
        public int Level;
        public bool IsFull;
        public string Title;
        public DateTime? LastLoginTime;

        /// <summary>
        /// Equality and the hash both use Type, PlayfabId and Title only.
        /// </summary>
        public bool Equals(ScrollViewItemInfo other)
        {
            return Type == other.Type && PlayfabId == other.PlayfabId && Title == other.Title;
        }

        public override bool Equals(object obj)
        {
            return obj is ScrollViewItemInfo other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine((int)Type, PlayfabId, Title);
        }
    }
    
    //用于保存数据ScrollViewItemInfo
    private ScrollViewItemInfo _info;

    public void Init(ScrollViewItemInfo info)
    {
        // A title info leaves the cell as it was, keeping its previous _info.
        if (info.Type == EScrollViewType.Title)
        {
            Debug.Log($"<color=red>[EventPartner] An item scrollViewCell is initiated with title info.</color>");
            return;
        }
        
        _info = info;
        _playfabId = info.PlayfabId;
        
        textName.text = info.DisplayName;

        avatar.SetData(info.AvatarUrl);
        
        textLvl.text = info.Level.ToString();

        // The ignore button is hidden for friends and for the player's own invitations.
        btnNo.transform.parent.gameObject.SetActive(info.Type != EScrollViewType.Friend && info.Type != EScrollViewType.MyInvitation);
        //我的邀请显示“邀请”
        textBtnYes.text = LocalizationMgr.GetText(info.Type == EScrollViewType.Partner2Accept ? AcceptKey : InviteKey);

        if (info.Type == EScrollViewType.MyInvitation)
        {
            //如果info是我的邀请，邀请按钮变为灰色，并不可点击
            btnYes.transform.parent.gameObject.SetActive(false);
            btnGrayGo.SetActive(true);
        }
        else
        {
            btnYes.transform.parent.gameObject.SetActive(true);
            btnGrayGo.SetActive(false);
        }

        // Example: a last login 3 hours before now gives ConvertActiveTime a 3-hour span. With no
        // time the label is blank, which also hides the time row below.
        if (info.LastLoginTime != null)
        {
            textTime.text = ConvertTools.ConvertActiveTime(ZZTimeHelper.UtcNow() - info.LastLoginTime.Value);
        }
        else
        {
            textTime.text = "";
            Debug.Log($"<color=#c191ff>[EventPartner]Fail to get last login time.</color>");
        }
        
        //我的邀请不显示时间，好友显示时间
        timeGo.SetActive(info.Type == EScrollViewType.Friend && textTime.text != "");

        //info是我的申请（我的邀请标题下显示已拥有小伙伴），邀请已满，会显示这个文字
        textState.gameObject.SetActive(info.Type == EScrollViewType.MyInvitation && info.IsFull);

        // Earlier Init calls already added the listeners; adding them again would publish
        // duplicate messages per click.
        if (!_isNew) return;
        _isNew = false;
        btnNo.onClick.AddListener(OnClickIgnore);
        // The yes handler checks the current info's Type on each click, so reused cells stay correct.
        btnYes.onClick.AddListener(OnClickYes);
    }

    private void OnClickYes()
    {
        // Accept for rows waiting on the player's answer, invite for every other kind.
        if (_info.Type == EScrollViewType.Partner2Accept) OnClickAccept();
        else OnClickInvite();
    }

    private void OnClickInvite()
    {
        EventPartnerAct.Ctx.EventAggregator.Publish(new EventPartnerClickInvite(){Info = _info});
    }

    private void OnClickAccept()
    {
        EventPartnerAct.Ctx.EventAggregator.Publish(new EventPartnerClickAccept(){Info = _info});
    }

    private void OnClickIgnore()
    {
        EventPartnerAct.Ctx.EventAggregator.Publish(new EventPartnerClickIgnore(){Info = _info});
    }
}
