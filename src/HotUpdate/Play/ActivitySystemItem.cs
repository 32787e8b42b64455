/*
 * Shows a rotating icon for limited-time activities. Show starts a one-second Check loop that
 * keeps list in step with activities that are open and have not ended. Check shows or hides the
 * icon, and it starts a flip carousel when more than one activity is listed. OnOverTurn flips the
 * icon edge-on, swaps its image and name, and flips it back. The shared overTurnIdx modulo
 * list.Count picks the activity for the flip, the countdown text and the click target. Close stops
 * both timers and hides the icon.
 */
using System.Collections.Generic;
using DG.Tweening;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ActivitySystemItem : BaseSystemItem
    {
        private ActivitySystemItemComponent component;
        private UnityEngine.RectTransform name_Txt;
        private LimitActivityItem item;
        private int overTurnIdx = 0;// 翻转次数

        private bool isTurnning;// 是否轮播中标识

        /// <summary>
        /// True once Check has shown the icon; Check then maintains the current display instead of
        /// initialising a new one.
        /// </summary>
        private bool showing;
        public override UnityEngine.Transform transform => component.mTransform;
        public override UnityEngine.Transform root => component.mTransform;
        /// <summary>
        /// Activities currently eligible for the icon, in the order Check first found them; entries
        /// are matched and removed by reference.
        /// </summary>
        private List<LimitActivityItem> list = new List<LimitActivityItem>();
        private float interval = 3f; // 翻转间隔时间

        private int systemId;


        /// <summary>
        /// Starts hidden with its hint marker off, in region 0 and row 999 with priority 1; clicks
        /// go to OnClick.
        /// </summary>
        public ActivitySystemItem(UnityEngine.GameObject icon)
        {
            priority = 1;
            iconRegion = 0;
            iconRow = 999;
            component = new ActivitySystemItemComponent(icon.transform);
            GameObjectUtil.SetActive(component.mTransform, false);
            GameObjectUtil.SetActive(component.hD_Ima, false);
            // The label's RectTransform is cached so InitActivityCom can reposition it.
            name_Txt = component.name_Txt.transform as UnityEngine.RectTransform;
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClick;
        }

        /// <summary>
        /// Uses a fixed sprite for the first display; only the name comes from the activity, and
        /// OnOverTurn later swaps in each activity's own mainIcon.
        /// </summary>
        private void InitActivityCom(LimitActivityItem item)
        {
            GameObjectUtil.SetActive(component.mTransform, true);
            component.icon_Ima.sprite = AOT.Singleton<UI.UIAtlas>.Ins.GetMainIconSprite("icon_zszz_zhanc");
            component.name_Txt.text = item.db.name;
            name_Txt.anchoredPosition = new UnityEngine.Vector2(0f, -31f);
        }

        public override void Show()
        {
            base.Show();
            // Check repeats every second until Close clears it.
            Timer.Loop(1f, Check);
        }

        public override void Close()
        {
            base.Close();
            GameObjectUtil.SetActive(component.mTransform, false);
            showing = false;
            Timer.Clear(Check);
            Timer.Clear(OnOverTurn);
            isTurnning = false;
        }

        private void Check()
        {
            // Until activity data is loaded, the list and the icon keep their current state.
            if (!ManagedSingleton<ActivityData>.Ins.Inited)
            {
                return;
            }

            List<LimitActivityItem> allActivityItem = ManagedSingleton<ActivityData>.Ins.GetAllActivityItem();
            if (allActivityItem is not null)
            {
                foreach (LimitActivityItem limitActivityItem in allActivityItem)
                {
                    if (!(limitActivityItem is null) && AOT.Singleton<SystemOpener>.Ins.IsOpened(limitActivityItem.db.funcOpenId, false))
                    {
                        // Entries in End or SignUpEnd state are removed; entries in any other
                        // state are added once. Entries that are no longer returned, or whose
                        // function is not opened, are not touched here and stay in list.
                        if (limitActivityItem.State != EActivityState.End && limitActivityItem.State != EActivityState.SignUpEnd)
                        {
                            if (!list.Contains(limitActivityItem))
                            {
                                list.Add(limitActivityItem);
                            }
                        }
                        else if (list.Contains(limitActivityItem))
                        {
                            list.Remove(limitActivityItem);
                        }

                    }
                }
            }

            if (showing)
            {
                // An empty list hides the icon, stops any carousel and clears showing, so the next
                // non-empty Check shows the icon again through the else branch.
                if (list.Count == 0)
                {
                    GameObjectUtil.SetActive(component.mTransform, false);
                    if (isTurnning)
                    {
                        Timer.Clear(OnOverTurn);
                        isTurnning = false;
                    }

                    showing = false;
                    return;
                }

                // Starting the carousel flips once at once and then again every interval seconds.
                if (list.Count > 1 && !isTurnning)
                {
                    OnOverTurn();
                    Timer.Loop(interval, OnOverTurn);
                    isTurnning = true;
                }
                else if (list.Count <= 1 && isTurnning)
                {
                    // Falling back to a single activity stops the flips and redraws the icon from
                    // list[0].
                    Timer.Clear(OnOverTurn);
                    if (list.Count > 0)
                    {
                        InitActivityCom(list[0]);
                    }

                    isTurnning = false;
                }
                SetCountDownTxt();
            }
            else if (list.Count > 0)
            {
                showing = true;
                InitActivityCom(list[0]);
                SetCountDownTxt();
                if (list.Count > 1 && !isTurnning)
                {
                    OnOverTurn();
                    // A literal 3 seconds is used here, equal to interval's initial value.
                    Timer.Loop(3f, OnOverTurn);
                    isTurnning = true;
                }
            }
        }

        private void OnOverTurn()
        {
            // The icon turns to 90 degrees (edge-on) over 0.2 s. It then swaps content, jumps to
            // -90 and turns back to 0, so it looks as if it flipped over.
            component.mTransform
                .DOLocalRotate(new UnityEngine.Vector3(0f, 90f, 0f), 0.2f)
                .OnComplete(delegate
                {
                    // overTurnIdx has already been advanced when this runs. With 3 entries, the
                    // first call advances 0 to 1 and the callback shows list[1 % 3].
                    LimitActivityItem limitActivityItem = list[overTurnIdx % list.Count];
                    component.icon_Ima.sprite = AOT.Singleton<UI.UIAtlas>.Ins.GetMainIconSprite(limitActivityItem.db.mainIcon);
                    component.icon_Ima.SetNativeSize();
                    component.name_Txt.text = limitActivityItem.db.name;
                    component.mTransform.localRotation = UnityEngine.Quaternion.Euler(0f, -90f, 0f);
                    component.mTransform.DOLocalRotate(new UnityEngine.Vector3(0f, 0f, 0f), 0.2f);
                    SetCountDownTxt();
                });
            // Because the increment runs before the tween finishes, SetCountDownTxt and OnClick
            // read the activity that is about to appear.
            overTurnIdx++;
        }

        /// <summary>
        /// Picks the text by state. SignUp counts down to the end of sign-up in yellow, and Notice
        /// counts down to the start in red. Start counts down to the entry time in yellow, or to
        /// the end in green once entry has opened. Any other state shows the ended text.
        /// </summary>
        private void SetCountDownTxt()
        {
            if (list.Count > 0)
            {
                long t;
                LimitActivityItem limitActivityItem = list[overTurnIdx % list.Count];
                if (limitActivityItem.State == EActivityState.SignUp)
                {
                    t = limitActivityItem.GetCurSignUpEndTime() - AOT.Singleton<ServerTime>.Ins.Time;
                    component.time.text = "<color=#fcf021>" + AOT.Singleton<Lang>.Ins.Get("报名:") + TimeUtil.FormatTime4(t) + "</color>";
                    return;
                }

                if (limitActivityItem.State == EActivityState.Notice)
                {
                    t = limitActivityItem.GetCurStartTime() - AOT.Singleton<ServerTime>.Ins.Time;
                    component.time.text = "<color=#f94f33>" + AOT.Singleton<Lang>.Ins.Get("开启:") + TimeUtil.FormatTime4(t) + "</color>";
                    return;
                }

                if (limitActivityItem.State == EActivityState.Start)
                {
                    long curEnterTime = limitActivityItem.GetCurEnterTime();
                    if (AOT.Singleton<ServerTime>.Ins.Time < curEnterTime)
                    {
                        t = curEnterTime - AOT.Singleton<ServerTime>.Ins.Time;
                        component.time.text = "<color=#fcf021>" + AOT.Singleton<Lang>.Ins.Get("参赛:") + TimeUtil.FormatTime4(t) + "</color>";
                        return;
                    }

                    t = limitActivityItem.GetCurEndTime() - AOT.Singleton<ServerTime>.Ins.Time;
                    component.time.text = "<color=#2cee23>" + TimeUtil.FormatTime3(t) + "</color>";
                    return;
                }

                component.time.text = AOT.Singleton<Lang>.Ins.Get("活动已结束");
            }
        }

        private void OnClick()
        {
            // Clicks with nothing listed are ignored; otherwise the target is the activity chosen
            // by the current overTurnIdx.
            if (list.Count == 0)
            {
                return;
            }

            LimitActivityItem limitActivityItem = list[overTurnIdx % list.Count];
            if (limitActivityItem == null)
            {
                return;
            }

            // The function opens only if its entry reports Initialized; otherwise a tip is shown
            // instead.
            if (AOT.Singleton<SystemOpener>.Ins.GetSystemEnterBySystemId(limitActivityItem.db.funcOpenId).Initialized)
            {
                SystemId.Open(limitActivityItem.db.funcOpenId);
            }
            else
            {
                TipsUtils.OpenLangTips("功能暂未初始化完成");
            }
        }
    }
}
