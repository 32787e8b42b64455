/*
 * Drives a full-screen window where the player picks a race (curCarrer, 1-based) and one of that
 * race's pill types (curPill), then consumes pills to gain attributes. SwitchView picks a starting
 * race and pill, then Refresh runs OnChooseCarrer, which moves the tab highlight and calls
 * setCurCarrer. setCurCarrer redraws the pill cells, attribute rows and cost slots, and
 * setDesAndBtn redraws the counts and button state. Consuming goes through QuenchedBodyRequester,
 * and the QuenchedBody_EatOk event returns pill slot indices that drive timed effects, which
 * re-read QuenchedBodyData part-way through. The refresh methods share curCarrer, curPill, costId
 * and the attrItems pool, so the race and pill must be set before any of them runs.
 */
namespace HotUpdate.Play
{
    using System.Collections.Generic;
    using System.Linq;
    using AOT;
    using DG.Tweening;
    using Event;
    using Proto;
    using SuperScrollView;
    using UI;
    using UIExtern;
    using UnityEngine;
    using UnityEngine.UI;
    using Random = UnityEngine.Random;

    public class QuenchedBodyWindow : DoWindow
    {
        private QuenchedBodyComponent component;
        private int unitAsset = -1;
        public int curCarrer = 1;
        private int curHeroId = -1;
        private Transform activeSkillItem;
        private Transform[] passiveSkillItem = new Transform[3];
        private LoopScrollCellList loopScroll;
        private int curCostId;

        /// <summary>
        /// One cost item id per pill of the current race, rebuilt by RefreshPills; RefreshCost
        /// reads it by the index of each left-container child.
        /// </summary>
        private List<int> costId = new();
        private Dictionary<int, ActorDB> actorDBDic;
        private int curListCellIdx = 0;
        private List<ActorInfo> curShowTeam = new List<ActorInfo>();
        private List<Skill> curSkills = new List<Skill>();
        private Dictionary<int, int> skillLevel = new Dictionary<int, int>();
        public int ShowType { get; private set; } = 0;

        public int curPill = 0;
        private ActorInfo curActor;
        /// <summary>
        /// One effect sequence per pill slot, indexed by the slot number from the eat event; with
        /// length 3, slot indices given to PlayEffect must be 0 to 2.
        /// </summary>
        private DG.Tweening.Sequence[] UpSequence = new DG.Tweening.Sequence[3];
        private int cameraType = 0;
        private BigInt growthValue;
        private BigInt fightAttr;
        /// <summary>
        /// Pool of attribute rows: the first wraps the prefab's own attrItem, further rows are
        /// instantiated on demand and moved between fightAttr and allAttr; surplus rows are hidden
        /// rather than destroyed.
        /// </summary>
        private List<AttrInfoItem> attrItems = new List<AttrInfoItem>();
        private DG.Tweening.Sequence UpUPSeq;
        private RectTransform SkillContainer;
        private bool isComplete;

        public QuenchedBodyWindow()
        {
            this.LoadViewPrefab("QuenchedBody/QuenchedBody.prefab");
        }

        public override bool Destroy()
        {
            if (base.Destroy()) return true;

            return false;
        }

        /// <summary>
        /// Builds the component bindings, makes each rule-list cell a QuenchedBodyRuleitem bound to
        /// this window, caches the ActorDB table and seeds the attribute pool with the template row
        /// before the buttons are hooked.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new QuenchedBodyComponent(Transform);
            loopScroll = component.content.GetComponent<LoopScrollCellList>();
            loopScroll.SetItemLogicDelegate(() => new QuenchedBodyRuleitem(this));
            actorDBDic = DB.GetAll<ActorDB>();
            attrItems.Add(new AttrInfoItem(component.attrItem.transform));
            InitBtnEvents();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Paired with the RemoveEvent in OnUnRegister on the same handler, so OnPillUpOk stops
            // receiving results once the window unregisters.
            Singleton<EventModule>.Ins.WatchEvent(EventId.QuenchedBody_EatOk, OnPillUpOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.QuenchedBody_EatOk, OnPillUpOk);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Dropping the pending PlayUpEff timer keeps the delayed race-icon effect from firing
            // after the window is hidden.
            Timer.Clear(PlayUpEff);
            curShowTeam.Clear();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.costHead.text = Lang.Ins.Get("吞噬：");
            component.lvUptxt.text = Lang.Ins.Get("吞噬");
            component.starUpTxt.text = Lang.Ins.Get("一键吞噬");
            component.growthTxt.text = Lang.Ins.Get("拥有效果");
            component.txt.text = "Max";
            component.StarMaxImgTxtT.text = "Max";
            component.numName.text = Lang.Ins.Get("可吞噬上限");
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Child i of careerHd gets red-dot id (145, i+1), matching the 1-based race numbers
            // that setDesAndBtn and SetDefultcarrer look up.
            for (int i = 0; i < component.careerHd.transform.childCount; i++)
            {
                HDManager.Ins.RegisterHD(HDManager.GetHDID(145L, i + 1),
                    component.careerHd.transform.GetChild(i).gameObject);
            }
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            for (int i = 0; i < component.careerHd.transform.childCount; i++)
            {
                HDManager.Ins.ReleaseHD(HDManager.GetHDID(145L, i + 1));
            }
        }

        private void OnRankItemClick(LoopScrollCellItem item)
        {
            // Clicks on the already-selected cell are ignored, and only cells whose data is an
            // ActorInfo switch the current actor.
            if (item.CellIdx != curListCellIdx)
            {
                if (item.Data as ActorInfo is ActorInfo data)
                {
                    curActor = data;
                    curHeroId = curActor.db.id;
                    SetCurSelectedId(item.CellIdx);
                    RefreshShowActor();
                }
            }
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.rulePop, false);
            isComplete = true;
            RefreshSystemOpen();
            InitView();
            // curCarrer is set back to 1 after InitView, which does not read it.
            curCarrer = 1;
        }

        private void RefreshSystemOpen()
        {
            Singleton<SystemOpener>.Ins.IsOpened(28, false);
        }

        /// <summary>
        /// Shows the race name and icon, then refreshes pills and attributes and the button area;
        /// curPill must already be valid for this race because both refreshes index data by it.
        /// </summary>
        private void setCurCarrer(int carrer)
        {
            RaceDB raceDB = DB.Get<RaceDB>(carrer);
            component.godName_tm.text = raceDB.name;
            LoadTex2d(UIAssetDefine.AtLoadQuenchedBody + QuenchedBodyData.Ins.GetRaceIcon(carrer), component.carrer);
            ResetListData();
            setDesAndBtn();
        }

        /// <summary>
        /// With no index given, scans curShowTeam for curHeroId; e.g. ids [7, 9, 4] with curHeroId
        /// 9 give curListCellIdx 1, a repeated id takes the last match, and an absent id leaves -1.
        /// </summary>
        private void SetCurSelectedId(int cellIdx = -1)
        {
            if (cellIdx == -1)
            {
                var temp = 0;
                foreach (var e in curShowTeam)
                {
                    if (e.db.id == curHeroId)
                    {
                        cellIdx = temp;
                    }

                    temp++;
                }

                curListCellIdx = cellIdx;
            }
            else
            {
                curListCellIdx = cellIdx;
            }
        }

        private void ResetListData()
        {
            RefreshShowActor();
        }

        private void RefreshCell()
        {
        }


        private void RefreshShowActor()
        {
            RefreshPills();
            RefreshAttrGroup();
        }

        /// <summary>
        /// Fills left slot i from costId[i] with icon, bag count and a tap that opens the item
        /// popup, so costId must hold at least as many entries as there are slots; pillid is a
        /// local so each closure keeps its own id.
        /// </summary>
        private void RefreshCost()
        {
            int max = component.leftContainer.transform.childCount;
            for (int i = 0; i < max; i++)
            {
                Transform trans = component.leftContainer.transform.GetChild(i);
                ItemBaseDB db = BagData.Ins.GetItemBaseDB(costId[i]);
                LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, trans.Find("goldIcon_Ima2").GetComponent<Image>());
                trans.Find("Gold_Txt").GetComponent<Text>().text = BagData.Ins.GetBagCountStr(db.id);
                var pillid = db.id;
                trans.GetComponent<S3Button>().OnClickEvent = () => OnClickCost(pillid);
            }
        }

        private void OnClickCost(int costId)
        {
            TipsUtils.OpenCommonItemPop(costId);
        }

        /// <summary>
        /// For each pill of the race, COST_item is split on '=' and its first part taken as the
        /// item id, so "2001=3" gives 2001; the eaten count turns red once it reaches
        /// CanEatPillCount, and the slot red dot shows only when the item is in the bag and the cap
        /// is not reached.
        /// </summary>
        private void RefreshPills()
        {
            List<RacePill> pillsls = QuenchedBodyData.Ins.GetPillsList(curCarrer);
            costId.Clear();

            for (int i = 0; i < pillsls.Count; i++)
            {
                // Child i of the show container is taken to display pill i of the list.
                Transform trans = component.show.transform.GetChild(i).transform;
                string[] cost = QuenchedBodyData.Ins.GetDB(curCarrer, pillsls[i].type).COST_item.Split('=');
                costId.Add(cost[0].ToInt());
                LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB(cost[0].ToInt()).icon,
                    trans.Find("icon").GetComponent<Image>());
                trans.Find("name").GetComponent<Text>().text = BagData.Ins.GetItemBaseDB(cost[0].ToInt()).name;
                int maxCount = QuenchedBodyData.Ins.CanEatPillCount(curCarrer, pillsls[i].type);
                bool isHasMax = pillsls[i].count >= maxCount;
                string hasEatStr = string.Format(Lang.Ins.Get("已吞噬：{0}粒"), pillsls[i].count);
                trans.Find("HasEat/text").GetComponent<Text>().text = isHasMax ? "<color=red>" + hasEatStr + "</color>" : hasEatStr;
                // idx is copied so each click closure passes its own slot index rather than the
                // final loop value.
                var idx = i;
                trans.Find("icon").GetComponent<S3Button>().OnClickEvent = () => OnClickPill(idx);
                int count = BagData.Ins.GetBagItemCount(cost[0].ToInt());
                GameObjectUtil.SetActive(trans.Find("HD"), count > 0 && !isHasMax);
            }

            // Cost slots are drawn after the loop because RefreshCost reads the costId list just
            // rebuilt.
            SetPillLight();
            RefreshCost();
        }

        /// <summary>
        /// limit is the eaten count of curPill, or 0 when that type is not in the list;
        /// GetPillArr(limit, db) fills the first rows under fightAttr and GetAllPillsArr the rows
        /// after them under allAttr.
        /// </summary>
        private void RefreshAttrGroup()
        {
            List<RacePill> pillsls = QuenchedBodyData.Ins.GetPillsList(curCarrer);
            QuenchedBodyDB db = QuenchedBodyData.Ins.GetDB(curCarrer, curPill);
            int limit = 0;
            foreach (var pill in pillsls)
            {
                if (pill.type == curPill)
                {
                    limit = pill.count;
                }
            }


            //计算属性增加值
            Dictionary<int, BigInt> dic = QuenchedBodyData.Ins.GetPillArr(limit, db);
            // Rows are reused by position: with 2 pill attributes and 3 race totals, rows 0 to 1
            // go to fightAttr, rows 2 to 4 to allAttr, and any rows beyond that are hidden.
            int index = 0;
            for (int i = 0; i < dic.Count; i++)
            {
                if (attrItems.Count < index + 1)
                {
                    var prefab = GameObject.Instantiate(component.attrItem, component.fightAttr.transform);
                    attrItems.Add(new AttrInfoItem(prefab.transform));
                }

                attrItems[index].SetParent(component.fightAttr.transform);
                attrItems[index].SetActive(true);
                attrItems[index].SetData(dic.ElementAt(i).Key, dic.ElementAt(i).Value);
                index++;
            }

            Dictionary<int, BigInt> dic1 = QuenchedBodyData.Ins.GetAllPillsArr(curCarrer);
            // i starts at dic.Count, so i - dic.Count walks dic1 from its first entry; a new row
            // is instantiated only when index reaches the pool size.
            for (int i = index; i < dic1.Count + dic.Count; i++)
            {
                if (attrItems.Count < index + 1)
                {
                    var prefab = GameObject.Instantiate(component.attrItem, component.allAttr.transform);
                    attrItems.Add(new AttrInfoItem(prefab.transform));
                }

                attrItems[index].SetParent(component.allAttr.transform);
                attrItems[index].SetActive(true);
                attrItems[index].SetData(dic1.ElementAt(i - dic.Count).Key, dic1.ElementAt(i - dic.Count).Value);
                index++;
            }

            for (int i = index; i < attrItems.Count; i++)
            {
                attrItems[i].SetActive(false);
            }
        }


        /// <summary>
        /// Shows the race's total star level and the eaten count as "eaten/max" for curPill, red
        /// once it reaches the max.
        /// </summary>
        private void setDesAndBtn()
        {
            //数量
            int allStarLv = QuenchedBodyData.Ins.GetAllStarByRace(curCarrer);
            component.careerAllStar.text =
                string.Format(Lang.Ins.Get("{0}古神总星级：{1}"), DB.Get<RaceDB>(curCarrer).name,
                    allStarLv);
            int maxCount = QuenchedBodyData.Ins.CanEatPillCount(curCarrer, curPill);
            int hasEatNum = QuenchedBodyData.Ins.GetHasEatNumByPill(curCarrer, curPill);
            string str = string.Format(Lang.Ins.Get("已吞噬：{0}"),
                $"{hasEatNum}/{maxCount}");
            component.hasCost.text = hasEatNum == maxCount ? "<color=red>" + str + "</color>" : str;
            //吞噬按钮
            string[] costItem =
                QuenchedBodyData.Ins.GetDB(curCarrer, curPill).COST_item.Split('=');
            // The second part of COST_item is the amount needed, shown as "bag count/needed",
            // while curCostId keeps the item id for the consume button and the cost popup.
            curCostId = costItem[0].ToInt();
            LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB(costItem[0].ToInt()).icon,
                component.starIcon_Ima);
            component.starNeed_Txt.text =
                $"{BagData.Ins.GetBagItemCount(costItem[0].ToInt())}/{costItem[1].ToInt()}";
            GameObjectUtil.SetActive(component.lvMaxImg, false);
            GameObjectUtil.SetActive(component.starMaxImg, false);
            // The consume button is greyed when the cap is reached or the bag holds none of the
            // item, and its red dot needs both room under the cap and at least one item.
            if (hasEatNum == maxCount || BagData.Ins.GetBagItemCount(curCostId) == 0)
            {
                component.lvUp_Btn.SetGray(true);
            }
            else
            {
                component.lvUp_Btn.SetDefault();
            }

            GameObjectUtil.SetActive(component.lvUp_HD,
                hasEatNum < maxCount && BagData.Ins.GetBagItemCount(curCostId) > 0);
            //红点
            HDNode node =
                HDManager.Ins.GetHDNode(HDManager.GetHDID(145L, curCarrer));
            // The one-click red dot follows the race's red-dot node and stays hidden when no node
            // exists.
            if (node != null)
            {
                GameObjectUtil.SetActive(component.starUp_HD, node.State);
            }
            else
            {
                GameObjectUtil.SetActive(component.starUp_HD, false);
            }
        }

        /// <summary>
        /// The slot index from RefreshPills is stored as curPill, so slot order must equal pill
        /// type values, as SetPillLight also assumes; re-tapping the selected pill does nothing,
        /// and pill cells are not redrawn here.
        /// </summary>
        private void OnClickPill(int type)
        {
            if (type == curPill)
            {
                return;
            }

            curPill = type;
            SetPillLight();
            RefreshAttrGroup();
            setDesAndBtn();
        }

        void InitView()
        {
            cameraType = 0;
            ShowType = 0;
            GameObjectUtil.SetActive(component.career_Grp.gameObject, true);
            GameObjectUtil.SetActive(component.careerHd.gameObject, true);
            GameObjectUtil.SetActive(component.close_Btn.gameObject, true);
            // Tab i shows the icon and localized name of RaceDB entry i+1.
            for (int i = 0; i < component.raceBtnGroup.transform.childCount; i++)
            {
                var image = component.raceBtnGroup.transform.GetChild(i).transform.Find("Ele_Ima")
                    .GetComponent<Image>();
                LoadTex2d(UIAssetDefine.AtLoadCommon + DB.Get<RaceDB>(i + 1).icon, image);


                component.raceBtnGroup.transform.GetChild(i).transform.Find("Txt").GetComponent<Text>().text =
                    Lang.Ins.DBGet(DB.Get<RaceDB>(i + 1).name);
            }
        }

        public void InitBtnEvents()
        {
            component.close_Btn.OnClickEvent = Close;
            component.lvUp_Btn.OnClickEvent = OnBtnLvUp;
            component.starUp_Btn.OnClickEvent = OnBtnStarUp;
            component.help.OnClickEvent = OnHelpBtn;
            component.ruleHelp.OnClickEvent = OnHelpRuleBtn;
            component.raceBtnGroup.onChildSwitch = OnRaceSwitch;
            component.rulePop.OnClickEvent = OnClickClosePop;
            component.upValue.OnClickEvent = OnClickCost;
        }

        private void OnClickClosePop()
        {
            GameObjectUtil.SetActive(component.rulePop, false);
        }


        private void OnBtnStarUp()
        {
            // Leaves consuming all pills of the race to QuenchedBodyData, without the bag check
            // the single-pill button makes.
            QuenchedBodyData.Ins.EatAllPill(curCarrer);
        }

        /// <summary>
        /// Sends one pill of curPill when the bag holds curCostId and otherwise only shows a tip;
        /// the eat cap is not checked here.
        /// </summary>
        private void OnBtnLvUp()
        {
            List<RacePill> pillList = new List<RacePill>();
            if (BagData.Ins.GetBagItemCount(curCostId) > 0)
            {
                RacePill pill = new RacePill(curPill, 1);
                pillList.Add(pill);
            }
            else
            {
                TipsUtils.OpenTips(Lang.Ins.Get("材料不足，无法吞噬"));
                return;
            }

            SendMsg(curCarrer, pillList);
        }


        /// <summary>
        /// This overload serves the upValue button and shows the current cost item, while the int
        /// overload serves the left cost slots.
        /// </summary>
        private void OnClickCost()
        {
            TipsUtils.OpenCommonItemPop(curCostId);
        }

        private void SendMsg(int race, List<RacePill> ls)
        {
            QuenchedBodyRequester.Ins.EatPill(race, ls);
        }

        /// <summary>
        /// data, when present, is cast to an int race number, and a non-int value throws
        /// InvalidCastException; without data the first race with an active red dot is chosen, then
        /// a default pill is picked before the full redraw.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                curCarrer = (int)data;
            }
            else
            {
                SetDefultcarrer();
            }

            SetDefultPillType();
            Refresh();
        }

        /// <summary>
        /// Picks the first pill in list order that is in the bag and under its cap: with type 0 at
        /// 5 of 5 and type 1 at 2 of 5 with items held, curPill becomes 1; with no such pill it
        /// falls back to 0.
        /// </summary>
        void SetDefultPillType()
        {
            List<RacePill> pillsls = QuenchedBodyData.Ins.GetPillsList(curCarrer);
            foreach (var pill in pillsls)
            {
                int maxCount = QuenchedBodyData.Ins.CanEatPillCount(curCarrer, pill.type);
                if (BagData.Ins.GetBagItemCount(pill.CostId) > 0 && pill.count < maxCount)
                {
                    curPill = pill.type;
                    return;
                }
            }

            curPill = 0;
        }

        void SetDefultcarrer()
        {
            // Scans RaceType.Begin through End inclusive and takes the first race whose red dot is
            // on, falling back to race 1.
            for (int i = (int)RaceType.Begin; i < (int)RaceType.End + 1; i++)
            {
                HDNode node =
                    HDManager.Ins.GetHDNode(HDManager.GetHDID(145L, i));
                if (node != null && node.State)
                {
                    curCarrer = i;
                    return;
                }
            }

            curCarrer = 1;
        }

        void Refresh()
        {
            OnChooseCarrer(curCarrer);
        }

        /// <summary>
        /// data is read as a List&lt;int&gt; of pill slot indices for PlayEffect to animate.
        /// </summary>
        private void OnPillUpOk(object data)
        {
            RefreshCell();
            PlayEffect(data as List<int>);
        }

        /// <summary>
        /// Updates the gain shown on each attribute row in the same order RefreshAttrGroup used,
        /// pill rows then total rows, so those rows must already exist; pills and the button area
        /// are then redrawn.
        /// </summary>
        private void RefashView()
        {
            QuenchedBodyDB upDb = QuenchedBodyData.Ins.GetDB(curCarrer, curPill);
            int hasEatNum = QuenchedBodyData.Ins.GetHasEatNumByPill(curCarrer, curPill);
            Dictionary<int, BigInt> upattr = QuenchedBodyData.Ins.GetPillArr(hasEatNum, upDb);
            Dictionary<int, BigInt> allattr = QuenchedBodyData.Ins.GetAllPillsArr(curCarrer);
            for (int i = 0; i < upattr.Count; i++)
            {
                attrItems[i].SetAttrUp(upattr.ElementAt(i).Value);
            }

            for (int i = 0; i < allattr.Count; i++)
            {
                attrItems[upattr.Count + i].SetAttrUp(allattr.ElementAt(i).Value);
            }

            RefreshPills();
            setDesAndBtn();
        }

        /// <summary>
        /// index is the 0-based tab, so the race is index+1; only switching on a different tab
        /// acts, and the default pill is recomputed for the new race before the redraw.
        /// </summary>
        private void OnRaceSwitch(int index, bool isOn, object d)
        {
            if (curCarrer != index + 1 && isOn)
            {
                curCarrer = index + 1;
                SetDefultPillType();
                OnChooseCarrer(index + 1);
            }
        }

        private void OnChooseCarrer(int idx)
        {
            curCarrer = idx;
            SetCarrerLightIdx(curCarrer);
            setCurCarrer(curCarrer);
        }

        private void SetCarrerLightIdx(int idx)
        {
            // Converts the 1-based race to a child index, then tweens the highlight's x to that
            // tab over 0.3 s while keeping its y.
            idx--;
            Vector3 pos = component.selectLight_Ima.transform.localPosition;
            float x = component.raceBtnGroup.childs[idx].GetComponent<RectTransform>().localPosition.x;
            DOTween.To(() => new Vector2(pos.x, pos.y), v =>
            {
                component.selectLight_Ima.GetComponent<RectTransform>().localPosition = v;
            }, new Vector2(x, pos.y), 0.3f);
            PlayRollAnim();
        }

        void HideEffect()
        {
            // Completes and clears every slot sequence and the race-icon sequence so a new eat
            // result never overlaps earlier effects.
            for (int i = 0; i < UpSequence.Length; i++)
            {
                if (UpSequence[i] != null)
                {
                    DoTweenUtil.Complete(UpSequence[i], false);
                    UpSequence[i] = null;
                }
            }

            if (UpUPSeq != null)
            {
                DoTweenUtil.Complete(UpUPSeq, false);
                UpUPSeq = null;
            }
        }

        /// <summary>
        /// Each slot chi gets effect 2100132+chi at 0 s, the shared effect plus RefashView at 0.2 s
        /// and 2100136+chi at 0.8 s, so chi 1 plays 2100133 and 2100137; RefashView runs once per
        /// listed slot.
        /// </summary>
        void PlayEffect(List<int> ls)
        {
            HideEffect();
            for (int i = 0; i < ls.Count; i++)
            {
                int chi = ls[i];
                Transform node = component.show.transform.GetChild(chi);
                Transform root = node.Find("root");
                // SetAutoKill(false) keeps the finished sequence alive in DOTween so HideEffect
                // can still complete it later.
                UpSequence[chi] = DOTween.Sequence().SetAutoKill(false);
                int eff1 = 2100132 + chi;
                int eff2 = 2100136 + chi;
                UpSequence[chi].InsertCallback(0f, () =>
                {
                    EffectUtils.PlayEffect(eff1, 1f, root);
                });
                UpSequence[chi].InsertCallback(0.2f, () =>
                {
                    EffectUtils.PlayEffect(2100135, root);
                    RefashView();
                });
                UpSequence[chi].InsertCallback(0.8f, () =>
                {
                    EffectUtils.PlayEffect(eff2, root);
                });
            }

            Timer.Clear(PlayUpEff);
            // The race-icon effect fires 1.1 s later, after any pending one is cleared, so rapid
            // results leave only the latest timer.
            Timer.Once(1.1f, PlayUpEff);
        }

        /// <summary>
        /// Plays the effect on the race icon at the start, and the 1.15 s interval only sets how
        /// long the sequence lasts.
        /// </summary>
        public void PlayUpEff()
        {
            UpUPSeq = DOTween.Sequence().SetAutoKill(false);
            UpUPSeq.InsertCallback(0f, () =>
            {
                EffectUtils.PlayEffect(2100139, component.carrer.transform);
            });
            UpUPSeq.AppendInterval(0.8f + 0.35f);
            UpUPSeq.OnComplete(() =>
            {

            });
        }

        void PlayRollAnim()
        {
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

        private void OnHelpBtn()
        {
            TipsUtils.OpenCommonRulePop(96);
        }

        private void OnHelpRuleBtn()
        {
            GameObjectUtil.SetActive(component.rulePop, true);
            component.starName.text = string.Format(Lang.Ins.Get("{0}古神总星级"), DB.Get<RaceDB>(curCarrer).name);
            // totalStar is split on '_' into one rule-list row per part, so "a_b_c" gives three
            // rows.
            List<string> ls = QuenchedBodyData.Ins.GetDB(curCarrer, curPill).totalStar.Split('_').ToList();
            loopScroll.SetDataList(ls);
        }

        private void SetPillLight()
        {
            for (int i = 0; i < component.show.transform.childCount; i++)
            {
                // Only the pill cell whose index equals curPill shows its light.
                GameObjectUtil.SetActive(component.show.transform.GetChild(i).transform.Find("Light"), i == curPill);
            }
        }
    }
}
