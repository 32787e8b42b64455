/*
 * Drives one post row in a SavageLand chapter list: its picture, name, lock mask, power and a
 * claimable prize. SetData stores the chapter and post, watches the prize-claimed event, registers
 * hd_ima with HDManager and then draws the row; OnClear undoes both registrations. Clicking the
 * row enters the post's scene after the lock, scene-transition and team checks. Clicking the prize
 * sends a claim request, and OnPostPrizeGet answers it by redrawing the matching row.
 */
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SavageLandPostItem
    {
        public SavageLandPostItemComponent component;
        private SavageLandChapterInfo chapterInfo;
        private SavageLandPost postInfo;
        /// <summary>
        /// Owning window, used to load textures.
        /// </summary>
        private BaseView view;
        
        public SavageLandPostItem(BaseView view, Transform transform)
        {
            this.view = view;
            component = new SavageLandPostItemComponent(transform);
            component.prize.OnClickEvent = OnClickPrize;
            component.mTransform.GetComponent<S3Button>().OnClickEvent=OnClickEvent;
        }

        public void OnClear()
        {
            // Relies on SetData having set postInfo, since the HD id is built from it.
            RemoveEvent();
        }

        public void SetActive(bool state)
        {
            GameObjectUtil.SetActive(component.mTransform, state);
        }

        private void RegisterEvent()
        {
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.SavageLand_Post_Prize_Get,OnPostPrizeGet);
            // The HD id must be built from the same three values in RemoveEvent so the release
            // matches this registration.
            HDManager.Ins.RegisterHD(HDManager.GetHDID(120,postInfo.db.sceneId,postInfo.db.index),component.hd_ima.gameObject);
        }
        private void RemoveEvent()
        {
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.SavageLand_Post_Prize_Get,OnPostPrizeGet);
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(120,postInfo.db.sceneId,postInfo.db.index),component.hd_ima.gameObject);
        }

        public void SetData(SavageLandChapterInfo chapterInfo, SavageLandPost postInfo)
        {
            this.chapterInfo = chapterInfo;
            this.postInfo = postInfo;
            RegisterEvent();
            Refresh();
        }

        private void Refresh()
        {
            component.mTransform.name = "SavageLandPostItem" + postInfo.db.id;
            view.LoadTex2dAndSetNative(UIAssetDefine.AtLoadSavageLand + postInfo.db.image, component.icon);
            component.name.text = AOT.Singleton<Lang>.Ins.DBGet(postInfo.db.name);
            // Locked posts are covered by the mask and show ?????? instead of their power.
            GameObjectUtil.SetActive(component.mask, !postInfo.IsOpen);
            
            ItemBaseDB itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(postInfo.prizeId);
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDB.quality),component.prize.image);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon,component.prize_icon);
            component.prize_txt.text = postInfo.prizeCount.ToString();
            
            GameObjectUtil.SetActive(component.prize_mask, postInfo.isGet);
            // hd_ima shows only for an open post whose prize is unclaimed.
            GameObjectUtil.SetActive(component.hd_ima, !postInfo.isGet && postInfo.IsOpen);

            if (postInfo.IsOpen)
            {
                component.num.text = postInfo.db.power.ToString(2);
            }
            else
            {
                component.num.text = "??????";
            }
        }

        private void OnClickEvent()
        {
            if(!postInfo.IsOpen)
            {
                TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("该哨所未解锁，无法前往"));
                return;
            }
            // Blocks entry while a scene transition is in progress.
            if (LeaderUtils.SceneTransiting)
            {
                TipsUtils.OpenLangTips("主线正在切场景中，请重试");
                return;
            }

            // Entry continues in SavageLandEnter, which is passed as the callback to the team
            // check.
            ManagedSingleton<TeamData>.Ins.EnterDungeonChestHasTeam(SavageLandEnter);
        }

        private void SavageLandEnter()
        {
            BaseRequester<SavageLandRequester>.Ins.SavageLandEnter(postInfo.db.sceneId, postInfo.db.index);
            // Shows the chapter and post names as a tip once the scene finishes initialising.
            AOT.Singleton<EventModule>.Ins.WatchEvent(CoreEventCode.Scene_Inited, () =>
            {
                TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.DBGet(chapterInfo.db.name) + "·" + AOT.Singleton<Lang>.Ins.DBGet(postInfo.db.name));
            }, 1);
            if (SceneModule.Ins.MapType == 22) {
                WindowManager.Ins.CloseAll();
            }
        }

        private void OnClickPrize()
        {
            if (!postInfo.IsOpen)
            {
                TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("该哨所未解锁，无法领取"));
                return;
            }

            if (postInfo.isGet)
            {
                TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("该奖励已领取， 无法重复领取"));
                return;
            }
            
            BaseRequester<SavageLandRequester>.Ins.SavageLandPostPrizeGet(postInfo.db.sceneId, postInfo.db.index);
        }

        private void OnPostPrizeGet(object data)
        {
            // Every row watches the same event, so each one redraws only when the claimed index is
            // its own; the data must be a boxed int.
            if (postInfo.db.index == (int) data)
            {
                Refresh();
            }
        }
    }
}
