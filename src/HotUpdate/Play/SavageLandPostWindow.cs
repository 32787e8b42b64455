/*
 * Lists the posts of one SavageLand chapter as SavageLandPostItem rows and opens the drop-details
 * popup for that chapter. The row prefab is loaded in the constructor and stored by its callback.
 * SwitchView then takes the chapter, sets the title and fills the rows through LoadChapter,
 * reusing earlier rows and hiding extras. The open animation drops the scroll view in from above.
 */
using System;
using System.Collections.Generic;
using HotUpdate.UI;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SavageLandPostWindow : Window
    {
        private SavageLandPostComponent component;

        private SavageLandChapterInfo info;
        
        private GameObject postItemObj;
        
        /// <summary>
        /// Row pool, grown on demand and never shrunk.
        /// </summary>
        private List<SavageLandPostItem> postItems = new List<SavageLandPostItem>();

        public SavageLandPostWindow()
        {
            LoadViewPrefab("SavageLand/SavageLandPost.prefab");

            this.LoadItemPrefab<GameObject>("UI/SavageLand/Item/SavageLandPostItem.prefab", asset => {
                postItemObj = asset;
            });
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new SavageLandPostComponent(Transform);
            component.mask.OnClickEvent = Close;
            component.drop_info_btn.OnClickEvent = OnClickDropInfoBtn;
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // A null or non-chapter argument leaves info null, and the title line then throws.
            info = data as SavageLandChapterInfo;
            component.title_txt.text = AOT.Singleton<Lang>.Ins.DBGet(info.db.name);
            LoadChapter();
        }

        protected override void OnOpenAnim(Action onAnimEnd)
        {
            // Starts the scroll view 800 units up, then eases it to local y -125 over 0.3 s with
            // an overshoot.
            base.OnOpenAnim(onAnimEnd);
            (component.scroll_view.transform as RectTransform).anchoredPosition = new Vector2(0, 800);
            component.scroll_view.transform.DOLocalMoveY(-125, 0.3f).SetEase(Ease.OutBack);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.drop_info_btn_txt.text = AOT.Singleton<Lang>.Ins.Get("掉落详情");
        }

        private void LoadChapter()
        {
            foreach (var item in postItems)
            {
                item.SetActive(false);
            }
            
            for (int i = 0; i < info.posts.Count; i++)
            {
                if (postItems.Count < i + 1)
                {
                    // Needs postItemObj, which is set only once the prefab load callback has run.
                    var go = UnityEngine.Object.Instantiate(postItemObj, component.content.transform);
                    postItems.Add(new SavageLandPostItem(this, go.transform));
                }
                postItems[i].SetActive(true);
                // SetData runs on every load, for reused rows as well as new ones.
                postItems[i].SetData(info, info.posts[i]);
            }
        }

        private void OnClickDropInfoBtn()
        {
            // The drop popup receives the same chapter info.
            WindowManager.Ins.Open<SavageLandDropPopWindow>(UIRootType.PopUI,info);
        }
    }
}
