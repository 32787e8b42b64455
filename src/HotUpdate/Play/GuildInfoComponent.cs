/*
 * Fetches the nodes of an info panel and keeps them in public fields, which are filled by the
 * constructor with lookups relative to mTransform. The hierarchy under mTransform must have
 * TopContainer and MemberGroup as direct children, with every deeper path spelled exactly. A
 * missing node throws during construction, while a present node without the requested component
 * leaves its field null.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play{
    /// <summary>
    /// References only: the constructor sets each field once, and the class has no other members
    /// that change them.
    /// </summary>
    public class GuildInfoComponent:ComponentBase
    {
        [HideInInspector]
        public S3Button editBtn;
        [HideInInspector]
        public S3Button freshBtn;
        [HideInInspector]
        public S3Button managerBtn;
        [HideInInspector]
        public S3Button infoBtn;
        [HideInInspector]
        public Image totem;
        [HideInInspector]
        public Image logo;
        [HideInInspector]
        public Image ima;
        [HideInInspector]
        public Image moneyIcon;
        [HideInInspector]
        public Image lightBar;
        [HideInInspector]
        public Image expProgressBar;
        [HideInInspector]
        public Image notice;
        [HideInInspector]
        public Image ExpImaI;
        [HideInInspector]
        public Image MemberImaI;
        [HideInInspector]
        public Image AttrImaI;
        [HideInInspector]
        public Text attrName;
        [HideInInspector]
        public Text memberTxt;
        [HideInInspector]
        public Text memberCount;
        [HideInInspector]
        public Text noticeTxt;
        [HideInInspector]
        public Text expTxt;
        [HideInInspector]
        public Text impeachTxt;
        [HideInInspector]
        public Text lvTxt;
        [HideInInspector]
        public Text expBarTxr;
        [HideInInspector]
        public Text lvNameTxt;
        [HideInInspector]
        public Text time;
        [HideInInspector]
        public Text managerTxt;
        [HideInInspector]
        public Text attrValue;
        [HideInInspector]
        public GameObject impeachTips;
        [HideInInspector]
        public GameObject memberGroup;
        [HideInInspector]
        public GameObject topContainer;
        [HideInInspector]
        public GameObject exp;
        [HideInInspector]
        public GameObject member;
        [HideInInspector]
        public GameObject attr;
        [HideInInspector]
        public GameObject level;
        [HideInInspector]
        public GameObject info;
        [HideInInspector]
        public GameObject viewport;
        [HideInInspector]
        public GameObject content;
        public GuildInfoComponent(Transform transform) : base(transform)
        {
            // Each path is resolved from mTransform, which ComponentBase has ready because the
            // base constructor runs first. A null result from Find makes the chained GetComponent
            // or gameObject call throw, and any fields after the failing statement are left unset.
            editBtn = mTransform.Find("TopContainer/Notice/EditBtn").GetComponent<S3Button>();
            freshBtn = mTransform.Find("TopContainer/Info/FreshBtn").GetComponent<S3Button>();
            managerBtn = mTransform.Find("TopContainer/Info/Exp/ManagerBtn").GetComponent<S3Button>();
            infoBtn = mTransform.Find("TopContainer/Info/Level/InfoBtn").GetComponent<S3Button>();
            totem = mTransform.Find("TopContainer/Totem").GetComponent<Image>();
            logo = mTransform.Find("TopContainer/Totem/Logo").GetComponent<Image>();
            ima = mTransform.Find("TopContainer/Info/Level/Ima").GetComponent<Image>();
            // Unlike the other panel's field of the same name, moneyIcon here is read as an Image,
            // so this node needs an Image component.
            moneyIcon = mTransform.Find("TopContainer/Info/Exp/MoneyIcon").GetComponent<Image>();
            lightBar = mTransform.Find("TopContainer/Info/Exp/ExpProgressBar/LightBar").GetComponent<Image>();
            expProgressBar = mTransform.Find("TopContainer/Info/Exp/ExpProgressBar").GetComponent<Image>();
            notice = mTransform.Find("TopContainer/Notice").GetComponent<Image>();
            ExpImaI = mTransform.Find("TopContainer/Info/Exp/Ima").GetComponent<Image>();
            MemberImaI = mTransform.Find("TopContainer/Info/Member/Ima").GetComponent<Image>();
            AttrImaI = mTransform.Find("TopContainer/Info/Attr/Ima").GetComponent<Image>();
            attrName = mTransform.Find("TopContainer/Info/Attr/AttrName").GetComponent<Text>();
            memberTxt = mTransform.Find("TopContainer/Info/Member/MemberTxt").GetComponent<Text>();
            memberCount = mTransform.Find("TopContainer/Info/Member/MemberCount").GetComponent<Text>();
            noticeTxt = mTransform.Find("TopContainer/Notice/NoticeTxt").GetComponent<Text>();
            expTxt = mTransform.Find("TopContainer/Info/Exp/ExpTxt").GetComponent<Text>();
            // Time sits inside ImpeachTxt, which sits inside ImpeachTips. Deactivating impeachTips
            // hides both texts.
            impeachTxt = mTransform.Find("TopContainer/ImpeachTips/ImpeachTxt").GetComponent<Text>();
            lvTxt = mTransform.Find("TopContainer/Info/Level/LvTxt").GetComponent<Text>();
            expBarTxr = mTransform.Find("TopContainer/Info/Exp/ExpProgressBar/ExpBarTxr").GetComponent<Text>();
            lvNameTxt = mTransform.Find("TopContainer/Info/Level/LvNameTxt").GetComponent<Text>();
            time = mTransform.Find("TopContainer/ImpeachTips/ImpeachTxt/Time").GetComponent<Text>();
            managerTxt = mTransform.Find("TopContainer/Info/Exp/ManagerBtn/ManagerTxt").GetComponent<Text>();
            // AttrValue is a child of AttrName, and ManagerTxt is a child of ManagerBtn, so the
            // paths run through those parents.
            attrValue = mTransform.Find("TopContainer/Info/Attr/AttrName/AttrValue").GetComponent<Text>();
            impeachTips = mTransform.Find("TopContainer/ImpeachTips").gameObject;
            // MemberGroup is a direct child of mTransform, alongside TopContainer, and not part of
            // it. Viewport and Content are reached through it.
            memberGroup = mTransform.Find("MemberGroup").gameObject;
            topContainer = mTransform.Find("TopContainer").gameObject;
            exp = mTransform.Find("TopContainer/Info/Exp").gameObject;
            member = mTransform.Find("TopContainer/Info/Member").gameObject;
            attr = mTransform.Find("TopContainer/Info/Attr").gameObject;
            level = mTransform.Find("TopContainer/Info/Level").gameObject;
            info = mTransform.Find("TopContainer/Info").gameObject;
            viewport = mTransform.Find("MemberGroup/Viewport").gameObject;
            content = mTransform.Find("MemberGroup/Viewport/Content").gameObject;
        }
        }
    }
