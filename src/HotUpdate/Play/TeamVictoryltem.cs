/*
 * Fills one player card on the team victory screen from a VictoryData: the name with its awaken
 * title, the head and frame, the worn title, the first-clear drops and the team reward. Null data
 * hides the whole card. Drop icons are copies of a Prize template taken from the viewport, kept in
 * dropItems and reused across SetData calls. Textures are loaded through the BaseView passed to
 * the constructor.
 */
using Proto;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TeamVictoryltem
    {
        public TeamVictoryltemComponent component;
        private List<GameObject> dropItems = new List<GameObject>();
        private GameObject dropItemObj;
        private VictoryData data;
        private BaseView view;

        public TeamVictoryltem(Transform transform, BaseView view)
        {
            this.view = view;
            component = new TeamVictoryltemComponent(transform);
            // Template for drop icons; each new drop is a copy placed under dropPrize.
            dropItemObj = component.viewport.transform.Find("Prize").gameObject;

            component.passTxt.text = Singleton<Lang>.Ins.Get("今日已通关");
        }

        public void SetData(VictoryData data)
        {
            this.data = data;
            LoadCom();
        }

        private void LoadCom()
        {
            // The card is visible only when there is data, and null stops here.
            GameObjectUtil.SetActive(component.mTransform, data != null);
            if (data != null)
            {
                HeroProfileProto head = data.heroProto;
                component.name.text = UIConfigure.GetAwakenTitleName(head.TitleID) + head.Name.ToStringUtf8();
                view.LoadTex2d(UIConfigure.GetHeadIcon(head.HeadID), component.headIcon);
                UIConfigure.SetHeadFrameIcon(head.FrameID, view, component.kuang);
                // WearTitle 0 means no worn title, so the title icon is hidden.
                if (head.WearTitle != 0)
                {
                    GameObjectUtil.SetActive(component.titleIcon, true);
                    TitleDB titleDb = DB.Get<TitleDB>(head.WearTitle);
                    view.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDb.icon, component.titleIcon);
                    component.title_Txt.text = Singleton<Lang>.Ins.DBGet(titleDb.colorname);
                    component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDb.OutLineColor));
                }
                else
                {
                    GameObjectUtil.SetActive(component.titleIcon, false);
                }

                LoadPrize();
                LoadTeamPrize();
            }
        }

        private void LoadPrize()
        {
            // A first clear shows the drop group; otherwise the pass mark is shown and the method
            // returns before touching the drops.
            GameObjectUtil.SetActive(component.group, data.firstPass);
            GameObjectUtil.SetActive(component.passIma, !data.firstPass);
            if (!data.firstPass) return;
            // Hide every pooled drop so a shorter prize list leaves no stale icons; each drop in
            // use is shown again below.
            foreach (var item in dropItems)
            {
                GameObjectUtil.SetActive(item, false);
            }

            List<CommonItemData> prize = CommonUtil.GetPrizeItemData(data.prize, false);
            for (int i = 0; i < prize.Count; i++)
            {
                // Declared inside the loop, so each click handler captures and opens its own item.
                CommonItemData itemData = prize[i];
                // Copy the template only when the pool is shorter than i + 1: with 2 pooled drops
                // and 4 prizes, copies are made for i = 2 and i = 3.
                if (dropItems.Count < i + 1)
                {
                    var drop = Object.Instantiate(dropItemObj, component.dropPrize.transform);
                    dropItems.Add(drop);
                }

                GameObjectUtil.SetActive(dropItems[i], true);
                Image drobFrame = dropItems[i].transform.GetComponent<Image>();
                Image drobIcon = dropItems[i].transform.Find("PrizeIcon").GetComponent<Image>();
                Text txtNum = dropItems[i].transform.Find("PrizeNumTxt").GetComponent<Text>();

                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.ItemBaseDB.quality),
                    drobFrame);
                view.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.ItemBaseDB.icon, drobIcon);
                txtNum.text = itemData.GetNumStr();
                dropItems[i].GetComponent<S3Button>().OnClickEvent = () => { TipsUtils.OpenCommonItemPop(itemData.Id); };
            }

            // 0.1 seconds later, move the drop row back to a zero anchored position.
            Timer.Once(0.1f, () => { (component.dropPrize.transform as RectTransform).anchoredPosition = Vector2.zero; });
        }

        private void LoadTeamPrize()
        {
            // The team reward is shown only when the member count is not 1, so a solo run hides
            // it.
            GameObjectUtil.SetActive(component.teamPrize, ManagedSingleton<TeamData>.Ins.MemberCount != 1);
            if (ManagedSingleton<TeamData>.Ins.MemberCount != 1)
            {
                // Takes the first currency entry of the layer record for the current map: its key
                // is the item id and its value the amount.
                var item = ManagedSingleton<TeamData>.Ins.GetLayerDBBySceneId(Singleton<SceneModule>.Ins.MapId)
                    .PRIZE_CurrencyStruct.First();
                var itemId = item.Key;
                var itemNum = item.Value;
                var itemDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId);
                // itemId is a local, so the handler opens the reward item even after later SetData
                // calls.
                component.teamPrize.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(itemId); };
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDb.quality),
                    component.teamPrize.image);
                view.LoadTex2d(UIAssetDefine.AtLoadItem + itemDb.icon, component.teamPrizeIcon);
                component.teamPrizeNumTxt.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(itemId, itemNum);
            }
        }
    }
}
