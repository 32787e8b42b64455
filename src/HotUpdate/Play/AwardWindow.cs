/*
 * Reward pop-up window and its cell views. SwitchView takes an int mail id as data, looks that
 * mail up in MailData, refreshes the award list and starts an effect under the click mask. Each
 * cell hides its frame in SetData, and LoadDataWithAnim then reveals the cells one per 0.03 s
 * timer tick through SetItemActive until count is reached. The mask is the only button wired here.
 * A click during the reveal stops the timer and shows every cell at once; a click after the reveal
 * closes the window and releases the effect.
 */
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class AwardWindow : DoWindow
    {
        private int nextIndex;
        private int count;
        private BonusPopComponent component;
        public LoopScrollCellList awardGrp;

        private MailInfo mailInfo;
        private int id;
        private bool isAuto = false;
        private Effect effect;
        public AwardWindow()
        {
            LoadViewPrefab("Award/BonusPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            // The widget lookup must come before the list setup because bonus_Grp is read from the
            // component; each pooled cell gets a fresh AwardItem delegate.
            component = new BonusPopComponent(Transform);
            awardGrp = component.bonus_Grp.GetComponent<LoopScrollCellList>();
            awardGrp.SetItemLogicDelegate(() =>
            {
                return new AwardItem();
            });
            InitBtnEvents();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                id = (int)data;
                // List.Find returns null when no mail has this id, so mailInfo can be null
                // afterwards.
                mailInfo = ManagedSingleton<MailData>.Ins.mailInfos.Find((x)=> { return x.id == id; });
            }
            RefreshAwardData();
            PlayEffect();
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.bon_tex.text = Lang.Ins.Get("恭喜获得");
            component.colse_tex.text = Lang.Ins.Get("点击关闭界面");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // Empties MailData.getAllMailIds when the window unregisters, so that shared list
            // carries no ids into the next opening.
            ManagedSingleton<MailData>.Ins.getAllMailIds.Clear();
        }

        private void PlayEffect()
        {
            // The handle is kept so OnClose can release the effect when the window closes.
            effect = EffectUtils.PlayEffecting(2100006, component.mark.transform, new Vector3(0, 350f, 0), null, null, false, false);
        }

        private void RefreshAwardData()
        {
        }


        private void OnShowAllItem()
        {
            // The flag drops first, so the next click closes the window instead of revealing the
            // cells again.
            isAuto = false;
            for (int i = 0; i < awardGrp.GetAllCellItemDelegate().Count; i++)
            {
                (awardGrp.GetAllCellItemDelegate()[i] as AwardItem).SetActive(true);
            }
        }

        private void LoadDataWithAnim()
        {
            // Resets the cursor and marks the reveal as running before the repeating timer starts,
            // so OnClose knows to finish the reveal rather than close.
            nextIndex = 0;
            isAuto = true;
            Timer.Loop(0.03f, SetItemActive);
        }

        private void SetItemActive()
        {
            // Reveals cells in index order; once nextIndex reaches count, the timer removes itself
            // and the flag drops, e.g. with count 4 the fifth tick clears the timer.
            if (nextIndex < count)
            {
                (awardGrp.GetAllCellItemDelegate()[nextIndex] as AwardItem).SetActive(true);
                nextIndex++;
            }
            else
            {
                isAuto = false;
                Timer.Clear(SetItemActive);
            }
        }


        private void InitBtnEvents()
        {
            component.mark.OnClickEvent = OnClose;
        }

        private void OnClose()
        {
            if (isAuto)
            {
                // The timer is cleared before every cell is shown, so no later tick calls
                // SetItemActive on cells that are already visible.
                Timer.Clear(SetItemActive);
                OnShowAllItem();
            }
            else
            {
               
                // Close runs before the effect is released; effect is set in PlayEffect, which
                // SwitchView calls.
                Close();
                effect.Release();
            }
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers the mask as this window's pop-up area.
            areas.Add(AreaType.PopArea, component.mark.GetComponent<RectTransform>());
        }
    }

    /// <summary>
    /// Caches the pop-up's children by path under Mark; image and bon_bgImageI are looked up from
    /// the same path.
    /// </summary>
    public class BonusPopComponent : ComponentBase
    {
        [UnityEngine.HideInInspector] public S3Button mark;
        [UnityEngine.HideInInspector] public Image bon_bg;
        [UnityEngine.HideInInspector] public Image image;
        [UnityEngine.HideInInspector] public Image bonus_Grp;
        [UnityEngine.HideInInspector] public Image viewport;
        [UnityEngine.HideInInspector] public Image bon_bgImageI;
        [UnityEngine.HideInInspector] public Text bon_tex;
        [UnityEngine.HideInInspector] public Text colse_tex;
        [UnityEngine.HideInInspector] public GameObject content;

        public BonusPopComponent(Transform transform) : base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            bon_bg = mTransform.Find("Mark/bon_bg").GetComponent<Image>();
            image = mTransform.Find("Mark/bon_bg/Image").GetComponent<Image>();
            bonus_Grp = mTransform.Find("Mark/Bonus_Grp").GetComponent<Image>();
            viewport = mTransform.Find("Mark/Bonus_Grp/Viewport").GetComponent<Image>();
            bon_bgImageI = mTransform.Find("Mark/bon_bg/Image").GetComponent<Image>();
            bon_tex = mTransform.Find("Mark/bon_bg/bon_tex").GetComponent<Text>();
            colse_tex = mTransform.Find("Mark/Colse_tex").GetComponent<Text>();
            content = mTransform.Find("Mark/Bonus_Grp/Viewport/Content").gameObject;
        }
    }

    public class AwardItem : LoopScrollCellItemDelegate
    {
        private Image awardbg;
        private Image awardicon;
        private Text awardNum;
        AwardWindow win;
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            awardbg = transform.Find("award_bg").GetComponent<Image>();
            awardicon = transform.Find("award_bg/awardIcon_Img").GetComponent<Image>();
            awardNum = transform.Find("award_bg/awardNum_tex").GetComponent<Text>();
            // The delegate looks up the shown AwardWindow itself; if none is shown, win is null
            // and the ?. calls skip the sprite loads.
            win = WindowManager.Ins.GetShowed<AwardWindow>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // Data is expected to be a MailPrizeInfo; both the quality frame and the icon come
            // from the item's base record in BagData.
            MailPrizeInfo prizeItem = data as MailPrizeInfo;
            awardNum.text = prizeItem.prizeitem.Count.ToString();
            win?.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeItem.prizeitem.Id).quality), awardbg);
            win?.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeItem.prizeitem.Id).icon, awardicon);
            // Each cell starts hidden so the window's reveal, by timer or by a close click, can
            // show it through SetActive.
            GameObjectUtil.SetActive(awardbg.gameObject, false);
        }
        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(awardbg.gameObject, isActive);
        }
    }
}
