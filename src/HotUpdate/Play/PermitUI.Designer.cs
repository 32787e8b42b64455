using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using DG.Tweening;
using LitJson;

namespace HotUpdate.Play {
public class PermitComponent: ComponentBase
{
    [HideInInspector] public HotUpdate.UIExtern.S3Button tip_Btn;
    [HideInInspector] public HotUpdate.UIExtern.S3Button buy_Btn;
    [HideInInspector] public HotUpdate.UIExtern.S3Button getAll_Btn;
    [HideInInspector] public UnityEngine.UI.Image topBg_Ima;
    [HideInInspector] public UnityEngine.UI.Image lock_Ima;
    [HideInInspector] public UnityEngine.UI.Image slider_Ima;
    [HideInInspector] public UnityEngine.UI.Image buy_Btn_Ima;
    [HideInInspector] public UnityEngine.UI.Image bottomGroup;
    [HideInInspector] public UnityEngine.UI.Image viewport;
    [HideInInspector] public UnityEngine.UI.Image midArea;
    [HideInInspector] public UnityEngine.UI.Image gou_ima;
    [HideInInspector] public UnityEngine.UI.Image item_mask;
    [HideInInspector] public UnityEngine.UI.Image item_icon;
    [HideInInspector] public UnityEngine.UI.Image getAllHD;
    [HideInInspector] public UnityEngine.UI.Image desBg;
    [HideInInspector] public UnityEngine.UI.Image prize_item;
    [HideInInspector] public UnityEngine.UI.Image topBar;
    [HideInInspector] public UnityEngine.UI.Image ImageImageI;
    [HideInInspector] public UnityEngine.UI.Image Toggle3Lock_ImaI;
    [HideInInspector] public UnityEngine.UI.Image Toggle2Lock_ImaI;
    [HideInInspector] public UnityEngine.UI.Image Buy_BtnImageI;
    [HideInInspector] public UnityEngine.UI.Image Toggle4Lock_ImaI;
    [HideInInspector] public UnityEngine.UI.Text midTitle1_Txt;
    [HideInInspector] public UnityEngine.UI.Text item_count;
    [HideInInspector] public UnityEngine.UI.Text midTitle3_Txt;
    [HideInInspector] public UnityEngine.UI.Text txt;
    [HideInInspector] public UnityEngine.UI.Text topTip1_Txt;
    [HideInInspector] public UnityEngine.UI.Text add1_Txt;
    [HideInInspector] public UnityEngine.UI.Text midTitle2_Txt;
    [HideInInspector] public UnityEngine.UI.Text prize_Txt;
    [HideInInspector] public UnityEngine.UI.Text buy_txt;
    [HideInInspector] public UnityEngine.UI.Text topTip2_Txt;
    [HideInInspector] public UnityEngine.UI.Text topTip3_Txt;
    [HideInInspector] public UnityEngine.UI.Text topTitle_Txt;
    [HideInInspector] public UnityEngine.UI.Text getAllHD_Txt;
    [HideInInspector] public UnityEngine.UI.Text buyDes_Txt;
    [HideInInspector] public UnityEngine.UI.Text getAll_Txt;
    [HideInInspector] public UnityEngine.UI.Text Toggle4TxtT;
    [HideInInspector] public UnityEngine.UI.Text Toggle3TxtT;
    [HideInInspector] public UnityEngine.UI.Text Toggle2TxtT;
    [HideInInspector] public UnityEngine.GameObject toggle4;
    [HideInInspector] public UnityEngine.GameObject toggle3;
    [HideInInspector] public UnityEngine.GameObject buy_prize_group;
    [HideInInspector] public UnityEngine.GameObject rewardScrollView;
    [HideInInspector] public UnityEngine.GameObject toggle1;
    [HideInInspector] public UnityEngine.GameObject content;
    [HideInInspector] public UnityEngine.GameObject tab;
    [HideInInspector] public UnityEngine.GameObject botArea;
    [HideInInspector] public UnityEngine.GameObject toggle2;
    [HideInInspector] public UnityEngine.GameObject slider;
    [HideInInspector] public HotUpdate.UIExtern.ToggleGroupEX labelBtn_ToggleGroup;
    
    public PermitComponent(Transform transform) : base(transform)
    {
        tip_Btn = mTransform.Find("MainArea/TopGroup/Tip_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
        buy_Btn = mTransform.Find("MainArea/MidArea/BottomGroup/Buy_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
        getAll_Btn = mTransform.Find("MainArea/MidArea/BottomGroup/GetAll_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
        topBg_Ima = mTransform.Find("MainArea/TopGroup/TopBg_Ima").GetComponent<UnityEngine.UI.Image>();
        lock_Ima = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/Toggle1/Lock_Ima").GetComponent<UnityEngine.UI.Image>();
        slider_Ima = mTransform.Find("BotArea/Tab/Slider/Slider_Ima").GetComponent<UnityEngine.UI.Image>();
        buy_Btn_Ima = mTransform.Find("MainArea/MidArea/BottomGroup/Buy_Btn/Buy_Btn_Ima").GetComponent<UnityEngine.UI.Image>();
        bottomGroup = mTransform.Find("MainArea/MidArea/BottomGroup").GetComponent<UnityEngine.UI.Image>();
        viewport = mTransform.Find("MainArea/MidArea/RewardScrollView/Viewport").GetComponent<UnityEngine.UI.Image>();
        midArea = mTransform.Find("MainArea/MidArea").GetComponent<UnityEngine.UI.Image>();
        gou_ima = mTransform.Find("MainArea/buy_prize_group/buy_txt/prize_item/item_mask/gou_ima").GetComponent<UnityEngine.UI.Image>();
        item_mask = mTransform.Find("MainArea/buy_prize_group/buy_txt/prize_item/item_mask").GetComponent<UnityEngine.UI.Image>();
        item_icon = mTransform.Find("MainArea/buy_prize_group/buy_txt/prize_item/item_icon").GetComponent<UnityEngine.UI.Image>();
        getAllHD = mTransform.Find("MainArea/MidArea/BottomGroup/GetAll_Btn/GetAllHD").GetComponent<UnityEngine.UI.Image>();
        desBg = mTransform.Find("MainArea/TopGroup/DesBg").GetComponent<UnityEngine.UI.Image>();
        prize_item = mTransform.Find("MainArea/buy_prize_group/buy_txt/prize_item").GetComponent<UnityEngine.UI.Image>();
        topBar = mTransform.Find("MainArea/TopBar").GetComponent<UnityEngine.UI.Image>();
        ImageImageI = mTransform.Find("MainArea/MidArea/BottomGroup/Buy_Btn/Image/Image").GetComponent<UnityEngine.UI.Image>();
        Toggle3Lock_ImaI = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/Toggle3/Lock_Ima").GetComponent<UnityEngine.UI.Image>();
        Toggle2Lock_ImaI = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/Toggle2/Lock_Ima").GetComponent<UnityEngine.UI.Image>();
        Buy_BtnImageI = mTransform.Find("MainArea/MidArea/BottomGroup/Buy_Btn/Image").GetComponent<UnityEngine.UI.Image>();
        Toggle4Lock_ImaI = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/Toggle4/Lock_Ima").GetComponent<UnityEngine.UI.Image>();
        midTitle1_Txt = mTransform.Find("MainArea/TopBar/MidTitle1_Txt").GetComponent<UnityEngine.UI.Text>();
        item_count = mTransform.Find("MainArea/buy_prize_group/buy_txt/prize_item/item_count").GetComponent<UnityEngine.UI.Text>();
        midTitle3_Txt = mTransform.Find("MainArea/TopBar/MidTitle3_Txt").GetComponent<UnityEngine.UI.Text>();
        txt = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/Toggle1/Txt").GetComponent<UnityEngine.UI.Text>();
        topTip1_Txt = mTransform.Find("MainArea/TopGroup/DesBg/TopTip1_Txt").GetComponent<UnityEngine.UI.Text>();
        add1_Txt = mTransform.Find("MainArea/MidArea/BottomGroup/Buy_Btn/Image/Add1_Txt").GetComponent<UnityEngine.UI.Text>();
        midTitle2_Txt = mTransform.Find("MainArea/TopBar/MidTitle2_Txt").GetComponent<UnityEngine.UI.Text>();
        prize_Txt = mTransform.Find("MainArea/MidArea/BottomGroup/Buy_Btn/Prize_Txt").GetComponent<UnityEngine.UI.Text>();
        buy_txt = mTransform.Find("MainArea/buy_prize_group/buy_txt").GetComponent<UnityEngine.UI.Text>();
        topTip2_Txt = mTransform.Find("MainArea/TopGroup/DesBg/TopTip2_Txt").GetComponent<UnityEngine.UI.Text>();
        topTip3_Txt = mTransform.Find("MainArea/TopGroup/DesBg/TopTip3_Txt").GetComponent<UnityEngine.UI.Text>();
        topTitle_Txt = mTransform.Find("MainArea/TopGroup/TopTitle_Txt").GetComponent<UnityEngine.UI.Text>();
        getAllHD_Txt = mTransform.Find("MainArea/MidArea/BottomGroup/GetAll_Btn/GetAllHD/GetAllHD_Txt").GetComponent<UnityEngine.UI.Text>();
        buyDes_Txt = mTransform.Find("MainArea/MidArea/BottomGroup/Buy_Btn/BuyDes_Txt").GetComponent<UnityEngine.UI.Text>();
        getAll_Txt = mTransform.Find("MainArea/MidArea/BottomGroup/GetAll_Btn/GetAll_Txt").GetComponent<UnityEngine.UI.Text>();
        Toggle4TxtT = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/Toggle4/Txt").GetComponent<UnityEngine.UI.Text>();
        Toggle3TxtT = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/Toggle3/Txt").GetComponent<UnityEngine.UI.Text>();
        Toggle2TxtT = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/Toggle2/Txt").GetComponent<UnityEngine.UI.Text>();
        toggle4 = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/Toggle4").gameObject;
        toggle3 = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/Toggle3").gameObject;
        buy_prize_group = mTransform.Find("MainArea/buy_prize_group").gameObject;
        rewardScrollView = mTransform.Find("MainArea/MidArea/RewardScrollView").gameObject;
        toggle1 = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/Toggle1").gameObject;
        content = mTransform.Find("MainArea/MidArea/RewardScrollView/Viewport/Content").gameObject;
        tab = mTransform.Find("BotArea/Tab").gameObject;
        botArea = mTransform.Find("BotArea").gameObject;
        toggle2 = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup/Toggle2").gameObject;
        slider = mTransform.Find("BotArea/Tab/Slider").gameObject;
        labelBtn_ToggleGroup = mTransform.Find("BotArea/Tab/LabelBtn_ToggleGroup").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
    }
}

public class PermitRewardItemComponent: ComponentBase
{
    [HideInInspector] public HotUpdate.UIExtern.S3Button midRewardItem;
    [HideInInspector] public HotUpdate.UIExtern.S3Button search_Btn;
    [HideInInspector] public HotUpdate.UIExtern.S3Button rightRewardItem;
    [HideInInspector] public UnityEngine.UI.Image leftGroup;
    [HideInInspector] public UnityEngine.UI.Image taskProgressBar;
    [HideInInspector] public UnityEngine.UI.Image taskProgress;
    [HideInInspector] public UnityEngine.UI.Image topLine;
    [HideInInspector] public UnityEngine.UI.Image bottomLine;
    [HideInInspector] public UnityEngine.UI.Image rightRewardRed;
    [HideInInspector] public UnityEngine.UI.Image rightRewardLock;
    [HideInInspector] public UnityEngine.UI.Image rightRewardHasGetIcon;
    [HideInInspector] public UnityEngine.UI.Image rightRewardBigMask;
    [HideInInspector] public UnityEngine.UI.Image rightRewardGetMask;
    [HideInInspector] public UnityEngine.UI.Image taskProgressLast;
    [HideInInspector] public UnityEngine.UI.Image rightRewardIcon_Ima;
    [HideInInspector] public UnityEngine.UI.Image taskProgressBarLast;
    [HideInInspector] public UnityEngine.UI.Image image;
    [HideInInspector] public UnityEngine.UI.Image levelItem;
    [HideInInspector] public UnityEngine.UI.Image midGroup;
    [HideInInspector] public UnityEngine.UI.Image midRewardIcon;
    [HideInInspector] public UnityEngine.UI.Image midRewardGetMask;
    [HideInInspector] public UnityEngine.UI.Image midRewardBigMask;
    [HideInInspector] public UnityEngine.UI.Image midRewardHasGetIcon;
    [HideInInspector] public UnityEngine.UI.Image rightRewardQua_Ima;
    [HideInInspector] public UnityEngine.UI.Image midRewardRewardLock;
    [HideInInspector] public UnityEngine.UI.Image rightGroup;
    [HideInInspector] public UnityEngine.UI.Image midRewardRewardRed;
    [HideInInspector] public UnityEngine.UI.Image RightRewardItem2ImageI;
    [HideInInspector] public UnityEngine.UI.Image RightRewardItem2ImageI1;
    [HideInInspector] public UnityEngine.UI.Image RightRewardItem2ImageI2;
    [HideInInspector] public UnityEngine.UI.Image RightRewardItem2ImageI3;
    [HideInInspector] public UnityEngine.UI.Text rightRewardItem_Txt;
    [HideInInspector] public UnityEngine.UI.Text midRewardCount_Txt;
    [HideInInspector] public UnityEngine.UI.Text level_Txt;
    [HideInInspector] public UnityEngine.UI.Text rightRewardCount_Txt;
    [HideInInspector] public UnityEngine.GameObject rightRewardItem2;
    
    public PermitRewardItemComponent(Transform transform) : base(transform)
    {
        midRewardItem = mTransform.Find("MidGroup/MidRewardItem").GetComponent<HotUpdate.UIExtern.S3Button>();
        search_Btn = mTransform.Find("RightGroup/Search_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
        rightRewardItem = mTransform.Find("RightGroup/RightRewardItem").GetComponent<HotUpdate.UIExtern.S3Button>();
        leftGroup = mTransform.Find("LeftGroup").GetComponent<UnityEngine.UI.Image>();
        taskProgressBar = mTransform.Find("TaskProgress/TaskProgressBar").GetComponent<UnityEngine.UI.Image>();
        taskProgress = mTransform.Find("TaskProgress").GetComponent<UnityEngine.UI.Image>();
        topLine = mTransform.Find("TopLine").GetComponent<UnityEngine.UI.Image>();
        bottomLine = mTransform.Find("BottomLine").GetComponent<UnityEngine.UI.Image>();
        rightRewardRed = mTransform.Find("RightGroup/RightRewardRed").GetComponent<UnityEngine.UI.Image>();
        rightRewardLock = mTransform.Find("RightGroup/RightRewardLock").GetComponent<UnityEngine.UI.Image>();
        rightRewardHasGetIcon = mTransform.Find("RightGroup/RightRewardHasGetIcon").GetComponent<UnityEngine.UI.Image>();
        rightRewardBigMask = mTransform.Find("RightGroup/RightRewardBigMask").GetComponent<UnityEngine.UI.Image>();
        rightRewardGetMask = mTransform.Find("RightGroup/RightRewardGetMask").GetComponent<UnityEngine.UI.Image>();
        taskProgressLast = mTransform.Find("TaskProgressLast").GetComponent<UnityEngine.UI.Image>();
        rightRewardIcon_Ima = mTransform.Find("RightGroup/RightRewardItem/RightRewardIcon_Ima").GetComponent<UnityEngine.UI.Image>();
        taskProgressBarLast = mTransform.Find("TaskProgressLast/TaskProgressBarLast").GetComponent<UnityEngine.UI.Image>();
        image = mTransform.Find("RightGroup/RightRewardItem/Image").GetComponent<UnityEngine.UI.Image>();
        levelItem = mTransform.Find("LeftGroup/LevelItem").GetComponent<UnityEngine.UI.Image>();
        midGroup = mTransform.Find("MidGroup").GetComponent<UnityEngine.UI.Image>();
        midRewardIcon = mTransform.Find("MidGroup/MidRewardItem/MidRewardIcon").GetComponent<UnityEngine.UI.Image>();
        midRewardGetMask = mTransform.Find("MidGroup/MidRewardGetMask").GetComponent<UnityEngine.UI.Image>();
        midRewardBigMask = mTransform.Find("MidGroup/MidRewardBigMask").GetComponent<UnityEngine.UI.Image>();
        midRewardHasGetIcon = mTransform.Find("MidGroup/MidRewardHasGetIcon").GetComponent<UnityEngine.UI.Image>();
        rightRewardQua_Ima = mTransform.Find("RightGroup/RightRewardItem/RightRewardQua_Ima").GetComponent<UnityEngine.UI.Image>();
        midRewardRewardLock = mTransform.Find("MidGroup/MidRewardRewardLock").GetComponent<UnityEngine.UI.Image>();
        rightGroup = mTransform.Find("RightGroup").GetComponent<UnityEngine.UI.Image>();
        midRewardRewardRed = mTransform.Find("MidGroup/MidRewardRewardRed").GetComponent<UnityEngine.UI.Image>();
        RightRewardItem2ImageI = mTransform.Find("RightGroup/RightRewardItem2/Image").GetComponent<UnityEngine.UI.Image>();
        RightRewardItem2ImageI1 = mTransform.Find("RightGroup/RightRewardItem2/Image").GetComponent<UnityEngine.UI.Image>();
        RightRewardItem2ImageI2 = mTransform.Find("RightGroup/RightRewardItem2/Image").GetComponent<UnityEngine.UI.Image>();
        RightRewardItem2ImageI3 = mTransform.Find("RightGroup/RightRewardItem2/Image").GetComponent<UnityEngine.UI.Image>();
        rightRewardItem_Txt = mTransform.Find("RightGroup/RightRewardItem2/Image/RightRewardItem_Txt").GetComponent<UnityEngine.UI.Text>();
        midRewardCount_Txt = mTransform.Find("MidGroup/MidRewardItem/MidRewardCount_Txt").GetComponent<UnityEngine.UI.Text>();
        level_Txt = mTransform.Find("LeftGroup/LevelItem/Level_Txt").GetComponent<UnityEngine.UI.Text>();
        rightRewardCount_Txt = mTransform.Find("RightGroup/RightRewardItem/RightRewardCount_Txt").GetComponent<UnityEngine.UI.Text>();
        rightRewardItem2 = mTransform.Find("RightGroup/RightRewardItem2").gameObject;
    }
}

public class PermitTabItemComponent: ComponentBase
{
    [HideInInspector] public UnityEngine.UI.Image selectState;
    [HideInInspector] public UnityEngine.UI.Image image;
    [HideInInspector] public UnityEngine.UI.Text normalNum_Txt;
    [HideInInspector] public UnityEngine.UI.Text selectNum_Txt;
    
    public PermitTabItemComponent(Transform transform) : base(transform)
    {
        selectState = mTransform.Find("SelectState").GetComponent<UnityEngine.UI.Image>();
        image = mTransform.Find("SelectState/Image").GetComponent<UnityEngine.UI.Image>();
        normalNum_Txt = mTransform.Find("NormalNum_Txt").GetComponent<UnityEngine.UI.Text>();
        selectNum_Txt = mTransform.Find("SelectState/SelectNum_Txt").GetComponent<UnityEngine.UI.Text>();
    }
}


}
