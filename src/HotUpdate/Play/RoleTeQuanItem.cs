/*
 * Shows one privilege card on the role base view and opens a system when tapped. SetData decides
 * from flags on GlobalModule.SelfData, chosen by the PrivilegeInfo type, whether the player holds
 * the privilege. A held privilege gets its normal icon and a lit name label; otherwise the card
 * gets the gray icon and the plain name label.
 */
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class RoleTeQuanItem : LoopScrollCellItemDelegate
    {
        RoleBaseView view;
        Transform transform;

        PrivilegeInfo info;
        private Image BtnIcon;
        private Text BtnName_Txt;
        private Image BtnName_LightIcon;
        private Text BtnName_LightTxt;
        public const int SHOP = 14;
        /// <summary>
        /// Reset before each bind, so a privilege type missing from the switch always shows as not
        /// held.
        /// </summary>
        private bool isGet = false;


        public RoleTeQuanItem(RoleBaseView View)
        {
            view = View;
        }
        public override void Initialize(LoopScrollCellItem cellItem, Transform transform)
        {
            base.Initialize(cellItem, transform);
            InitCom(transform);

        }

        void InitCom(Transform _transform)
        {
            transform = _transform;
            BtnIcon = transform.Find("Bg/BtnIcon").GetComponent<Image>();
            BtnName_Txt = transform.Find("BtnName_Icon/BtnName_Txt").GetComponent<Text>();
            BtnName_LightIcon = transform.Find("BtnName_Light").GetComponent<Image>();
            BtnName_LightTxt = transform.Find("BtnName_Light/BtnName_LightTxt").GetComponent<Text>();

            // A tap anywhere on the card root calls GoShop.
            transform.GetComponent<S3Button>().OnClickEvent = GoShop;

            GameObjectUtil.SetActive(BtnName_LightIcon, false);
        }



        public override void SetData(object data)
        {
            base.SetData(data);
            info = data as PrivilegeInfo;

            isGet = false;
            switch (info.type)
            {
                // AdvPrivilege, SweepPrivilege and MainDungeonPrivilege also count as held through
                // their month-card flags; NvShenPrivilege has only its own flag.
                case (int)PrivilegeType.AdvPrivilege:
                    isGet = GlobalModule.SelfData.AdvPrivilege || GlobalModule.SelfData.MonthCardAdvPrivilege;
                    break;
                case (int)PrivilegeType.NvShenPrivilege:
                    isGet = GlobalModule.SelfData.NvShenPrivilege;
                    break;
                case (int)PrivilegeType.SweepPrivilege:
                    isGet = GlobalModule.SelfData.SweepPrivilege || GlobalModule.SelfData.MonthCardSweepPrivilege;
                    break;
                case (int)PrivilegeType.MainDungeonPrivilege:
                    isGet = GlobalModule.SelfData.MainDungeonPrivilege || GlobalModule.SelfData.MonthCardMainDungeonPrivilege;
                    break;
            }
            // A held card writes its name into the lit label and shows it. Any other card hides
            // the lit label and writes into BtnName_Txt, so each state fills only its own text.
            if (isGet)
            {
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + info.icon, BtnIcon);
                GameObjectUtil.SetActive(BtnName_LightIcon, true);
                BtnName_LightTxt.text = Lang.Ins.DBGet(info.name);
            }
            else
            {
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + info.iconGray, BtnIcon);
                GameObjectUtil.SetActive(BtnName_LightIcon, false);
                BtnName_Txt.text = Lang.Ins.DBGet(info.name);
            }
        }
        public override void OnClear()
        {
            base.OnClear();
        }
        /// <summary>
        /// Checks whether system 83 is open through SystemOpener. If it is closed, that system's
        /// lock tip is shown; otherwise SystemId.Open(83) opens it.
        /// </summary>
        private void GoShop()
        {
            CommodityInfo cInfo = new CommodityInfo(info.db.shopID);


            if (!SystemOpener.Ins.IsOpened(83))
            {
                TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(83));
            }
            else
            {
                SystemId.Open(83);
            }

        }
    }
}
