/*
 * Short-lived match splash that shows both sides' players and then closes itself. OnShow parks the
 * top and bottom groups off-screen, fills them from Arena3V3Data's left and right player lists,
 * schedules Close after four seconds, and closes the dungeon victory window and dungeon view.
 * OnOpenAnim fades the mesh out and slides both groups inward over one second. OnHide restores the
 * parked positions and full mesh alpha so the next show starts from the same state, and reshows
 * MainDungeon when MapType is 3.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class HighArenaMatchWindow : Window
    {
        HighArenaMatchComponent component;

        int countDown;
        bool isMatching = true;
        int waitTime = 2;

        bool isMatched;

        Vector3 v1 = new Vector3(0, 0, 1);

        float starPosX = 800;

        float endPosX = 405;

        CanvasGroup tempCanvasGroup;

        float offset;
        public HighArenaMatchWindow()
        {
            LoadViewPrefab("HighArena/HighArenaMatch.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();

            component = new(Transform);
        }

        protected override void OnShow()
        {
            base.OnShow();

            RectTransform rect1 = component.top_group.GetComponent<RectTransform>();
            RectTransform rect2 = component.bottom_group.GetComponent<RectTransform>();

            // Top starts at -800 and bottom at +800 in anchored X, and the open animation moves
            // them to local X -405 and 405.
            rect1.anchoredPosition = new Vector2(-starPosX, rect1.anchoredPosition.y);
            rect2.anchoredPosition = new Vector2(starPosX, rect2.anchoredPosition.y);

            SetView();

            // The close timer starts at show, so the animation and the hold together get four
            // seconds.
            Timer.Once(4f, () => { Close(); });

            WindowManager.Ins.Close<HighArenaDungeonVictoryWindow>(true);

            ViewManager.Ins.Close<HighArenaDungeonView>();
        }

        protected override void OnOpenAnim(System.Action onAnimEnd)
        {
            base.OnOpenAnim(onAnimEnd);

            component.mesh.DOFade(0f, 1f);

            component.top_group.transform.DOLocalMoveX(-endPosX, 1f);

            component.bottom_group.transform.DOLocalMoveX(endPosX, 1f);
        }

        protected override void OnHide()
        {
            base.OnHide();

            RectTransform rect1 = component.top_group.GetComponent<RectTransform>();
            RectTransform rect2 = component.bottom_group.GetComponent<RectTransform>();

            rect1.anchoredPosition = new Vector2(-starPosX, rect1.anchoredPosition.y);
            rect2.anchoredPosition = new Vector2(starPosX, rect2.anchoredPosition.y);

            // A zero-duration fade puts the mesh back to full alpha at once, ready for the next
            // open animation.
            component.mesh.DOFade(1f, 0f);
            if (SceneModule.Ins.MapType == 3)
            {
                ViewManager.Ins.Get<MainDungeon>().SetShow();
            }
        }

        protected override void OnFixedLanguage() 
        {
            base.OnFixedLanguage();
        }


        public void SetView()
        {
            SetData(component.top_group.transform, Arena3V3Data.Ins.GetLeftPlayerDatas());
            SetData(component.bottom_group.transform, Arena3V3Data.Ins.GetRightPlayerDatas());
        }

        public void SetData(Transform tran1,List<Arena3V3PlayerData> ls)
        {
            // A null or empty list leaves that whole group as it was.
            if (ls == null || ls.Count == 0)
            {
                return;
            }
            var v1 = tran1;
            var count = v1.childCount;
            for (int i = 0; i < count; i++)
            {
                var v2 = v1.GetChild(i);
                // Slots beyond the list get null, and LoadMyInfo skips null, so 2 players in 3
                // slots leave slot 2 showing whatever it had before.
                if (ls.Count > i)
                {
                    LoadMyInfo(v2,ls[i]);
                }
                else
                {
                    LoadMyInfo(v2, null);
                }
            }
        }

        private void LoadMyInfo(Transform transform,Arena3V3PlayerData data)
        {
            // Widgets are found by fixed child paths, so renaming any of them in the prefab makes
            // Find return null and the GetComponent call throw.
            Image level = transform.Find("HeadBg/HeadPhoto").GetComponent<Image>();
            Image title = transform.Find("HeadBg/TitleIcon").GetComponent<Image>();
            Image rankIcon = transform.Find("rankicon/icon").GetComponent<Image>();
            Image kuang = transform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
            Text Name = transform.Find("Name_Txt").GetComponent<Text>();
            Text TitleTxt = transform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
            Text power = transform.Find("hot/hottxt").GetComponent<Text>();
            Text rankText = transform.Find("rankicon/ranktxt").GetComponent<Text>();
            if (data != null)
            {
                // With a proto present, the name, icon, frame, power and title come from the
                // proto. Otherwise the plain fields on the data are used and the title widgets are
                // not touched.
                if (data.proto != null)
                {
                    LoadTex2d(UIConfigure.GetHeadIcon(data.proto.HeadID), level);
                    UIConfigure.SetHeadFrameIcon(data.proto.FrameID, this, kuang);
                    Name.text = data.proto.Name.ToStringUtf8();
                    power.text = new BigInt(data.proto.Power).ToString(2, false);

                    // A title of 0 means no title is worn, and the title widgets are
                    // hidden.
                    title.gameObject.SetActive(data.proto.WearTitle != 0);
                    if (data.proto.WearTitle != 0)
                    {
                        TitleDB titleDB = DB.Get<TitleDB>(data.proto.WearTitle);
                        LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, title);
                        TitleTxt.text = Lang.Ins.DBGet(titleDB.colorname);
                        TitleTxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
                    }
                }
                else
                {
                    LoadTex2d(UIConfigure.GetHeadIcon(data.headid), level);
                    UIConfigure.SetHeadFrameIcon(data.frameID, this, kuang);
                    Name.text = data.name;
                    power.text = data.power.ToString(2, false);
                }

                // Both branches take the rank icon and rank label from the section row for the
                // player's sectionId.
                var dB = DB.Get<Arena3V3SectionDB>(data.sectionId);
                LoadTex2d(UIAssetDefine.AtLoadHighArena + dB.imageName, rankIcon);
                rankText.text = Lang.Ins.DBGet(dB.subName);
            }
        }
    }
}
