/*
 * Binds the illustration main screen's buttons, labels, scroll list root and bottom tab group by
 * fixed child paths under the root transform, once, in the constructor. IllustrationMainWindow
 * builds this object in OnInited and reads the fields from then on. Any path missing from the
 * prefab makes the constructor throw when GetComponent is called on the null result.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class IllustrationMainComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button help_Btn;
        [HideInInspector]
        public S3Button searchBtn;
        [HideInInspector]
        public S3Button hZbtn;
        [HideInInspector]
        public S3Button goBack_Btn;
        [HideInInspector]
        public Image bgImg;
        [HideInInspector]
        public Image searchIcon;
        [HideInInspector]
        public Image pop;
        [HideInInspector]
        public Text group_Txt;
        [HideInInspector]
        public Text searchTxt;
        [HideInInspector]
        public Text hZTxt;
        [HideInInspector]
        public GameObject item_Grp;
        [HideInInspector]
        public ToggleGroupEX labelBtn_ToggleGroup;
        public IllustrationMainComponent(Transform transform) : base(transform)
        {
            help_Btn = mTransform.Find(@"MainArea/TopContainer/Help_Btn").GetComponent<S3Button>();
            searchBtn = mTransform.Find(@"MainArea/SearchBtn").GetComponent<S3Button>();
            // The share button and its label sit under Pop, the panel that the window slides up
            // and down when switching tabs.
            hZbtn = mTransform.Find(@"BotContainer/Pop/HZbtn").GetComponent<S3Button>();
            goBack_Btn = mTransform.Find(@"BotContainer/Bot_Bg/GoBack_Btn").GetComponent<S3Button>();
            bgImg = mTransform.Find(@"MainArea/BgImg").GetComponent<Image>();
            searchIcon = mTransform.Find(@"MainArea/SearchBtn/SearchIcon").GetComponent<Image>();
            pop = mTransform.Find(@"BotContainer/Pop").GetComponent<Image>();
            group_Txt = mTransform.Find(@"MainArea/TopContainer/Group_Txt").GetComponent<Text>();
            searchTxt = mTransform.Find(@"MainArea/SearchBtn/SearchTxt").GetComponent<Text>();
            hZTxt = mTransform.Find(@"BotContainer/Pop/HZbtn/HZTxt").GetComponent<Text>();
            // Only the GameObject is kept; the window fetches its LoopScrollCellList itself.
            item_Grp = mTransform.Find(@"MainArea/Item_Grp").gameObject;
            labelBtn_ToggleGroup = mTransform.Find(@"BotContainer/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }
}
