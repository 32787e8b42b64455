/*
 * Drives one cell of the looping scroll list of activity entrances. SetData takes an
 * EntrancePanelInfo and hides the cell if its target system is not open. Otherwise it takes an end
 * time from a data singleton chosen by jumpToId[0], shows the time left, and refreshes that text
 * each second through Timer.Loop(1f, StartDownTime), hiding the cell once server time reaches the
 * end time. The background icon name picks the text and outline colors and also loads the
 * background image. Clicking records the target id, closes EntranceWindow and opens the target
 * system.
 */
using System;
using System.Collections.Generic;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using SuperScrollView;
using UnityEngine.Rendering.PostProcessing;
using Random = System.Random;

namespace HotUpdate.Play
{
    /// <summary>
    /// Lives in a recycled scroll cell, so Initialize runs once per cell while SetData can run
    /// again for each new EntrancePanelInfo; every field below must be reset or overwritten there.
    /// </summary>
    public class EntranceItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private S3Button infoBtn;
        private Text themeTxt;
        private TextOutline outline;
        private TextOutline desOutline;
        private Text desTxt;
        private Text timerTxt;
        private Text hintTxt;
        
        /// <summary>
        /// Row data from the last SetData call; jumpToId[0] selects the countdown source and the
        /// jump target, and Id[0] is passed on as the row's own id.
        /// </summary>
        private EntrancePanelInfo panelInfo;
        private Image bgTimer;

        private Image hdImage;
        private EntranceWindow win;
        
        /// <summary>
        /// End of the current countdown in the same unit as ServerTime.Ins.Time, which
        /// StartDownTime treats as milliseconds by dividing by 1000.
        /// </summary>
        private long endTime;
        /// <summary>
        /// Checked by OnJumpToClcik to refuse jumps; it is only set inside StartDownTime and no
        /// step here resets it.
        /// </summary>
        private bool countdownFinished;
        /// <summary>
        /// Filled only in the jumpToId 97 branch from the package sale cache; other branches leave
        /// the previous list untouched.
        /// </summary>
        private List<SaleInfo> saleInfoList = new List<SaleInfo>();
        public override void OnClear()
        {
            base.OnClear();
            // Cancels the one-second loop started in SetData so a cleared cell stops rewriting its
            // timer text.
            Timer.Clear(StartDownTime);
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            
            
            // All lookups below use fixed child paths under the cell prefab; a renamed child makes
            // Find return null and the GetComponent call then throws.
            infoBtn = transform.Find("info").GetComponent<S3Button>();

            themeTxt = transform.Find("info/ThemeTxt").GetComponent<Text>();
            desTxt = transform.Find("info/DesTxt").GetComponent<Text>();
            timerTxt = transform.Find("info/TimeBg/TimeTxt").GetComponent<Text>();
            hintTxt = transform.Find("info/TimeBg/HintTxt").GetComponent<Text>();
            bgTimer = transform.Find("info/TimeBg").GetComponent<Image>();           
            hdImage = transform.Find("info/HD").GetComponent<Image>();
            outline = themeTxt.GetComponent<TextOutline>();
            desOutline = desTxt.GetComponent <TextOutline>();
            // The button callback reads panelInfo at click time, so it always acts on the data
            // most recently passed to SetData.
            infoBtn.OnClickEvent = OnJumpToClcik;
            hintTxt.text = Lang.Ins.Get("剩余时间:");
            // Cached window used later by SetData to load the cell's background texture.
            win = WindowManager.Ins.Get<EntranceWindow>();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.SALE_FREEGETSUCC, RefreshFreeCom);
            // Reads panelInfo.jumpToId[0], so SetData must have given panelInfo before
            // registration or this line fails on a null panelInfo.
            HDManager.Ins.RegisterHD(HDManager.GetHDID(95, panelInfo.jumpToId[0]),
                hdImage.transform.gameObject);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.SALE_FREEGETSUCC, RefreshFreeCom);
            // Builds the same HD id as OnRegister so the release matches the earlier registration
            // for this row.
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(95, panelInfo.jumpToId[0]),
                (hdImage.transform.gameObject));
        }

        public override void SetData(object data)
        {

            
            // The "as" cast leaves panelInfo null for any other data type, and the next lines then
            // fail on panelInfo.jumpToId.
            panelInfo = data as EntrancePanelInfo;
            // Re-enables the cell and the three timer parts first, because a recycled cell may
            // still carry states hidden by a previous row.
            GameObjectUtil.SetActive(transform, true);
            GameObjectUtil.SetActive(bgTimer.transform.gameObject, true);
            GameObjectUtil.SetActive(hintTxt.transform.gameObject, true);
            GameObjectUtil.SetActive(timerTxt.transform.gameObject,true); 
            // A row whose target system is not open is hidden and skips both the countdown and the
            // styling.
            if (!SystemOpener.Ins.IsOpened(panelInfo.jumpToId[0])) {
                GameObjectUtil.SetActive (transform, false);
                return;
            }

            GameObjectUtil.SetActive(transform, true);
            // Each branch below picks endTime from the data source for its jumpToId, draws the
            // timer once at once, then repeats StartDownTime every second.
            if (panelInfo.jumpToId[0] == 97) {
                saleInfoList = ManagedSingleton<EntrancePackageData>.Ins.GetSaleDataCache(panelInfo.Id[0]).GetSaleInfoList();

                // The loop overwrites endTime each pass, so the last sale's endTime wins; with an
                // empty list endTime keeps whatever value an earlier row left.
                foreach (var VARIABLE in saleInfoList) {
                    endTime = VARIABLE.endTime;
                }

                StartDownTime();
                Timer.Loop(1f, StartDownTime);
            }
            else if (panelInfo.jumpToId[0] == 108) {

                endTime = ManagedSingleton<ContinuteChargeData>.Ins.EndTime;
                StartDownTime();
                Timer.Loop(1f, StartDownTime);
            }
            else if (panelInfo.jumpToId[0] == 109) {
                var rebateInfo = ManagedSingleton<AccumulativeRebateData>.Ins.GetFirstInfo();
                // Without rebate info no countdown starts and the timer background and hint are
                // hidden, the same as for rows with no countdown.
                if (rebateInfo!=null) {
                    endTime = rebateInfo.EndTime;
                    StartDownTime();
                    Timer.Loop(1f, StartDownTime);
                }
                else {
                    GameObjectUtil.SetActive(bgTimer.transform.gameObject, false);
                    GameObjectUtil.SetActive(hintTxt.transform.gameObject, false);
                    GameObjectUtil.SetActive (timerTxt.transform.gameObject, true); 
                }
                
            }
            else if (panelInfo.jumpToId[0] == 113)//绝版福袋的接口
            {
                endTime = ManagedSingleton<LuckDrawData>.Ins.EndTime;
                StartDownTime();
                Timer.Loop(1f, StartDownTime);
            }
            else if (panelInfo.jumpToId[0] == 116) {
                endTime = ManagedSingleton<ExchangeData>.Ins.EndTime;
                StartDownTime();
                Timer.Loop(1f, StartDownTime);
            }     
            else if (panelInfo.jumpToId[0] == 119) {//充值排行榜
                var topRank = ManagedSingleton<TopRankData>.Ins.GetTopRank(panelInfo.Id[0]);
                // A missing rank entry hides the whole cell and returns before styling, unlike the
                // rebate case, which still shows the cell without a timer.
                if (topRank != null) {
                    endTime = topRank.EndTime;
                }
                else {
                    GameObjectUtil.SetActive(transform, false);
                    return;
                }
                StartDownTime();
                Timer.Loop(1f, StartDownTime);
            } 
            else if (panelInfo.jumpToId[0] == 129) {
                endTime = ManagedSingleton<FestiveTaskData>.Ins.EndTime;
                StartDownTime();
                Timer.Loop(1f, StartDownTime);
            }    
            else if (panelInfo.jumpToId[0] == 130) {
                endTime = ManagedSingleton<FestiveSignData>.Ins.EndTime;
                StartDownTime();
                Timer.Loop(1f, StartDownTime);
            }
            else if (panelInfo.jumpToId[0] == 133) {
                // The lookup uses the row's own Id[0], so each such row counts down to its own end
                // time.
                var assistData= ManagedSingleton<AssistData>.Ins.GetActiveData(panelInfo.Id[0]);
                endTime = assistData.EndTime;
                StartDownTime();
                Timer.Loop(1f, StartDownTime);
            } 
            else if (panelInfo.jumpToId[0] == 132) {
                endTime = ManagedSingleton<BannkData>.Ins.EndTime;
                StartDownTime();
                Timer.Loop(1f, StartDownTime);
            }
            else if (panelInfo.jumpToId[0] == 5) {
                endTime = ManagedSingleton<SevenDayData>.Ins.GetTime();
                StartDownTime();
                Timer.Loop(1f, StartDownTime);
            }      
            else if (panelInfo.jumpToId[0] == 148) {
                endTime = ManagedSingleton<SlotMachineData>.Ins.EndTime;
                StartDownTime();
                Timer.Loop(1f, StartDownTime);
            }       
            else {
                // Any jumpToId not listed above gets no countdown; only the timer background and
                // hint are hidden here.
                GameObjectUtil.SetActive(bgTimer.transform.gameObject, false);
                GameObjectUtil.SetActive(hintTxt.transform.gameObject, false);
                GameObjectUtil.SetActive (timerTxt.transform.gameObject, true); 
            }

            // Styling runs only for rows that stayed visible; the hidden-cell returns above skip
            // it and the texture load.
            SetColor(panelInfo.panelIcon);
            
            // The background sprite path is the asset prefix plus the same icon file name that
            // SetColor switches on.
            win.LoadTex2d(UIAssetDefine.AtLoadNewSuitCeremony + panelInfo.panelIcon,transform.Find("info").GetComponent<Image>());


        }
        
        private void RefreshFreeCom() {

        }

        
        //倒计时
        private void StartDownTime() {
            // Runs once from SetData and then on every Timer.Loop tick, so each call must redraw
            // the text from the current server time.
            var serverTime = ServerTime.Ins.Time;
            // Once the end time is reached the cell hides itself; the loop keeps calling this
            // method, and each later call hides it again.
            if (endTime <= serverTime) {
                GameObjectUtil.SetActive(transform, false);
                return;
            }
            
            var leftTime = endTime - serverTime;
            if (leftTime <= 0) {
                countdownFinished = true;
                return;
            }
            // Millisecond difference to whole seconds, with the fraction dropped by the cast.
            // Example: 3725000 left gives 3725 seconds, shown as 01:02:05.
            TimeSpan time = TimeSpan.FromSeconds((int)(leftTime / 1000));
            if (time.Days == 0) {
                
                timerTxt.text = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
            }
            else {
                // With one or more days the day count comes from the localized day pattern.
                // Example: 90061000 left gives 90061 seconds, one day and 01:01:01 after the day
                // part.
                timerTxt.text = string.Format("{0}:{1:D2}:{2:D2}:{3:D2}",Lang.Ins.Get("{0}天",time.Days),time.Hours, time.Minutes, time.Seconds);
            }
        }
            
        
        //点击跳转到对应的活动
        private void OnJumpToClcik() {
            // A jumpToId of 0 means the row has no target, so it shows the out-of-time tip instead
            // of navigating.
            if (panelInfo.jumpToId[0] != 0 && !countdownFinished) {
                //添加打开过的界面id
                ManagedSingleton<EntranceModule>.Ins.Data.OpenViewList.Add(panelInfo.jumpToId[0]);
                // The entrance window is closed before the target opens; the callback given to
                // SystemId.Open then opens system 95.
                WindowManager.Ins.Close<EntranceWindow>();
                SystemId.Open(panelInfo.jumpToId[0],panelInfo.Id[0], ()=> {
                    SystemId.Open(95);
                });
                return;
            }
            else {
                TipsUtils.OpenTips(Lang.Ins.Get("不在活动时间内"));
            }
        }
        /// <summary>
        /// Chooses colors by the background file name: rich-text tags color the title and
        /// description, and the two TextOutline components get an outline color. Several cases
        /// share identical values, and a few give the description a different outline.
        /// </summary>
        private void SetColor(string bg)
        {
            switch (bg)
            {
                case "bg_xinfuqingdian_xinshoulibao.png":
                    themeTxt.text = "<color=#FAD8D2>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#FFBCB2>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor = "691C04";
                    // The hex string becomes a Color through ColorUtil.HexToColor; both outlines
                    // share one color in this case.
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor));
                    break;
                case "bg_xinfuqingdian_qiandao.png":
                    themeTxt.text = "<color=#FAD8D2>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#FFBCB2>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor1 = "691C04";
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor1));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor1));
                    break;
                case "bg_xinfuqingdian_xiangoulibao.png": // 柠檬色
                    themeTxt.text = "<color=#F0FFAA>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#F5FFE1>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor2 = "27430E";
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor2));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor2));
                    break;
                case "bg_xinfuqingdian_qitrenw.png": // 橙色
                    themeTxt.text = "<color=#FCEF89>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#FFF4E1>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor3 = "43230E";
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor3));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor3));
                    break;
                case "bg_xinfuqingdian_tequanlibao.png": // 紫色
                    themeTxt.text = "<color=#ECDFFD>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#EEE1FF>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor4 = "4B0469";
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor4));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor4));
                    break;
                case "bg_xinfuqingdian_lianchou.png": // 亮橙色
                    themeTxt.text = "<color=#FCEF89>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#FFF4E1>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor5 = "43230E";
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor5));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor5));
                    break;
                 case "bg_xinfuqingdian_leichong.png": // 亮蓝色
                    themeTxt.text = "<color=#A1F9FF>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#E1FAFF>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor6 = "043D69";
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor6));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor6));
                    break;
                case "bg_xinfuqingdian_xunbaogs.png": // 亮橙色
                    themeTxt.text = "<color=#FCEF89>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#FFF4E1>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor7 = "43230E";
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor7));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor7));
                    break;
                case "bg_xinfuqingdian_sqcb.png":
                    themeTxt.text = "<color=#f3e3fb>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#f3e3fb>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor8 = "5c2878";
                    string outlineColor9 = "603477";
                    // This case uses two outline colors, one for the title and a slightly
                    // different one for the description.
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor8));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor9));
                    break;
                case "bg_xinfuqingdian_xlzhcb.png":
                    themeTxt.text = "<color=#fcfcfc>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#fcfcfc>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor10 = "433a6b";
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor10));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor10));
                    break;
                case "bg_xinfuqingdian_jzcb.png": // 亮橙色
                    themeTxt.text = "<color=#fcef89>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#fff4e1>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor11 = "43230e";
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor11));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor11));
                    break;
                case "bg_xinfuqingdian_jxcb.png":
                    themeTxt.text = "<color=#fee7e4>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#fcfdf9>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor12 = "691c04";
                    string outlineColor13 = "6d2318";
                    // As in the case above, title and description get different outline colors.
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor12));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor13));
                    break;
                case "bg_xinfuqingdian_zlcb.png":
                    themeTxt.text = "<color=#f5fbfb>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#fcfdf9>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor14 = "27430e";
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor14));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor14));
                    break;
                case "bg_xinfuqingdian_zxcb.png":
                    themeTxt.text = "<color=#d4f8fb>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#fcfdf9>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor15 = "132c49";
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor15));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor15));
                    break;
                case "bg_xinfuqingdian_zbcb.png":
                    themeTxt.text = "<color=#d4f8fb>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#fcfdf9>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor16 = "132c49";
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor16));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor16));
                    break;
                case "bg_xinfuqingdian_cwcb.png":
                    themeTxt.text = "<color=#f5fbfb>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#fcfdf9>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor17 = "132c49";
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor17));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor17));
                    break;
                case "bg_xinfuqingdian_dh.png": // 亮橙色
                    themeTxt.text = "<color=#fcef89>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#fff4e1>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    string outlineColor18 = "43230e";
                    outline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor18));
                    desOutline.ModifyOutlineColor(ColorUtil.HexToColor(outlineColor18));
                    break;
                default:
                    themeTxt.text = "<color=#FF9981>" + Lang.Ins.DBGet(panelInfo.panelTittle) + "</color>";
                    desTxt.text = "<color=#FFBCB2>" + Lang.Ins.DBGet(panelInfo.panelDes) + "</color>";
                    // The component values times 255 give 105, 28 and 4, the same color as hex
                    // 691C04 used in the first cases, built directly instead of through
                    // HexToColor.
                    Color outlineColortemp = new Color(0.4117647f, 0.1098039f, 0.01568628f);
                    outline.ModifyOutlineColor(outlineColortemp);
                    desOutline.ModifyOutlineColor(outlineColortemp);
                    break;
            }
        }
    }
}
