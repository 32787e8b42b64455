/*
 * Fills one row of a scrolling ranking list from a RankingRingInfo. Initialize runs once per row
 * to look up its child widgets by name, and SetData runs each time the row is bound to an entry.
 * SetData loads the head icon and frame through the owning window, shows one of four rank labels
 * and the top-three background, and writes the name and damage value. Clicking another player's
 * head registers a one-shot RoleBaseInfo listener and then requests that player's brief info. The
 * reply copies guild fields into the row's data and opens the player popup.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DungeonRingRankItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Row root, kept so InitCom can look up child objects by name.
        /// </summary>
        private Transform transform;
        /// <summary>
        /// Owning window, whose LoadTex2d SetData uses for every image on the row.
        /// </summary>
        private BaseWindow win;
        /// <summary>
        /// Entry from the last SetData; both the click handler and the brief-info reply read it,
        /// and the reply writes guild fields back into it.
        /// </summary>
        private RankingRingInfo data;
        private Image gradientImg;
        private Image rankImg;
        private Image headImg;
        private Image headBgImg;
        private Text rankTxt1;
        private Text rankTxt2;
        private Text rankTxt3;
        private Text rankTxt4;
        private Text valueTxt;
        private Text nameTxt;
        public DungeonRingRankItem(BaseWindow basewin)
        {
            win = basewin;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            InitCom(transform);
        }

        /// <summary>
        /// Each named child must exist under the row, because GetComponent is called directly on
        /// the result of Find.
        /// </summary>
        private void InitCom(Transform transform)
        {
            this.transform = transform;
            gradientImg = this.transform.Find("GradientImg").GetComponent<Image>();
            rankImg = this.transform.Find("RankImg").GetComponent<Image>();
            headImg = this.transform.Find("HeadImg").GetComponent<Image>();
            headBgImg = this.transform.Find("Head_BgImg").GetComponent<Image>();
            rankTxt1 = this.transform.Find("RankTxt1").GetComponent<Text>();
            rankTxt2 = this.transform.Find("RankTxt2").GetComponent<Text>();
            rankTxt3 = this.transform.Find("RankTxt3").GetComponent<Text>();
            rankTxt4 = this.transform.Find("OtherRankTxt").GetComponent<Text>();
            valueTxt = this.transform.Find("ValueTxt").GetComponent<Text>();
            nameTxt = this.transform.Find("NameTxt").GetComponent<Text>();
            // The click target is the S3Button on the head image, so only the avatar opens the
            // player popup.
            headImg.GetComponent<S3Button>().OnClickEvent = OnClickItem;
        }

        public override void SetData(object info)
        {
            base.SetData(info);
            // Precondition: info is a RankingRingInfo, because its fields are read straight away.
            data = info as RankingRingInfo;
            win.LoadTex2d(UIConfigure.GetHeadIcon(data.HeadId, data.Race), headImg);
            UIConfigure.SetHeadFrameIcon(data.FrameId, win, headBgImg);
            //排行
            // 显示对应角标
            Text[] texts = new Text[] { rankTxt1, rankTxt2, rankTxt3, rankTxt4 };
            // Ranks 1 to 3 light only the matching label among the first three, so rank 2 shows
            // rankTxt2. Ranks 4 and up light only OtherRankTxt, so rank 7 shows "7" there. A rank
            // of 0 or below matches no case and lights no label.
            for (int i = 0; i < texts.Length; i++)
            {
                var active = false;
                if (i < 3 && data.Rank <= 3)
                {
                    active = i + 1 == data.Rank;
                }
                else if (i >= 3 && data.Rank >= 4)
                {
                    active = true;
                }
                GameObjectUtil.SetActive(texts[i].gameObject, active);
                if (active)
                {
                    texts[i].text = data.Rank.ToString();
                }
            }

            // The gradient background is shown only for the top three. Its file name ends in the
            // rank as a two-digit suffix, so rank 2 loads the file ending in di02.png.
            GameObjectUtil.SetActive(gradientImg, data.Rank <= 3);
            if (data.Rank <= 3)
            {
                win.LoadTex2d(UIAssetDefine.AtLoadRank + $"framebg_paihangbang_di0{data.Rank}.png", gradientImg);
            }
            win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(data.Rank), rankImg);
            nameTxt.text = data.Name;
            valueTxt.text = data.Hurt.ToString(2, false);
        }

        private void OnClickItem()
        {
            // Clicking your own row does nothing.
            if (!data.HeroId.IsSame(GlobalModule.SelfData.HeroId))
            {
                // The listener is registered before the request is sent, so the reply is handled
                // by OnGetOtherBriefInfo.
                Singleton<EventModule>.Ins.WatchEvent(EventId.RoleBaseInfo, OnGetOtherBriefInfo, 1);
                BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(data.HeroId);
            }
        }
        private void OnGetOtherBriefInfo(object obj)
        {
            // If the reply is not a RankingBaseInfo, the popup still opens with the row's existing
            // guild fields.
            RankingBaseInfo o = obj as RankingBaseInfo;
            if (o != null)
            {
                data.GuildId = o.GuildId;
                data.GuildId = o.GuildId;
                data.GuildName = o.GuildName;
                data.GuildPosition = o.GuildPosition;
            }
            TipsUtils.OpenPalyerPop(data);
        }
    }
}
