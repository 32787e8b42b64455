/*
 * Shows messages from three chat channels as text that scrolls right to left across a fixed number
 * of horizontal lanes. AddBullet picks a lane and gives a pooled or new BulletItem its text. The
 * item waits out the lane's backlog, tweens off to the left, then returns itself to the pool and
 * releases its lane. Two per-lane lists shared with BulletItem drive the lane choice: itemCount
 * holds active items, and isCanUse holds a backlog that Updata decays every frame. OnShow sizes
 * the lanes from config, and OnHide clears all items and lanes.
 */
using System;
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class MainBulletComments : UIView {
        private MainBulletCommentsComponent component;

        /// <summary>
        /// Read from sundry row 100. It sets both the per-frame backlog decay in Updata and the
        /// tween duration in Ani.
        /// </summary>
        public int speed;
        private GameObject prefab;
        /// <summary>
        /// yPos is the y of lane 0 and extraY the gap between lanes. Lane idx sits at yPos - idx *
        /// extraY, so lane 2 is at 123 - 100 = 23.
        /// </summary>
        private float yPos = 123;
        private float extraY = 50;
        /// <summary>
        /// Items currently on screen. Each leaves through DicClear when its tween completes.
        /// </summary>
        private List<BulletItem> dic = new List<BulletItem>();
        /// <summary>
        /// Per-lane backlog. It grows by each new item's text length and decays every frame, so
        /// lower means the lane frees up sooner and zero means clear.
        /// </summary>
        public  List<float> isCanUse = new List<float>();
        /// <summary>
        /// Active items per lane. AddBullet increments it, and a finished item decrements it,
        /// clamped at zero.
        /// </summary>
        public  List<int>   itemCount = new List<int>();

        /// <summary>
        /// Pool of finished items, reused before any new one is instantiated.
        /// </summary>
        List<BulletItem> perfabs = new List<BulletItem>();

        public MainBulletComments() {
            LoadViewPrefab("Main/MainBulletComments.prefab");
        }

        public override void SwitchView(int systemId, object data = null) {
            base.SwitchView(systemId, data);
        }

        public override bool Destroy() {
            return base.Destroy();
        }

        protected override void OnInited() {
            base.OnInited();
            component = new MainBulletCommentsComponent(Transform);
            prefab = component.bulletItem.gameObject;
        }

        protected override void OnRegister() {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Channel_Bullet, AddBullet);
            EventModule.Ins.WatchEvent(EventUnityType.Update, Updata);
        }

        protected override void OnUnRegister() {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Channel_Bullet, AddBullet);
            EventModule.Ins.RemoveEvent(EventUnityType.Update, Updata);
        }

        protected override void OnShow() {
            base.OnShow();

            // Row 99 gives the lane count. One zeroed entry per lane goes into both lists, and
            // OnHide clears them so repeated shows don't stack extra lanes.
            int heng = DB.Get<SundryClientDB>(99).intValue;
            speed = DB.Get<SundryClientDB>(100).intValue;
            for (int i = 0; i < heng; i++) {
                isCanUse.Add(0);
                itemCount.Add(0);
            }
        }

        protected override void OnHide() {
            base.OnHide();
            if (dic != null && dic.Count > 0) {
                // Walks backwards because clear completes the tween, and that callback removes the
                // item from dic during the loop.
                for (int i = dic.Count - 1; i >= 0; i--) {
                    dic[i].clear();
                }
            }

            dic.Clear();
            isCanUse.Clear();
            itemCount.Clear();
        }

        private void Updata() {
            for (int i = 0; i < isCanUse.Count; i++) {
                // Example: speed 10 and a 0.5 s frame take 10 off every lane, floored at zero.
                isCanUse[i] -= speed * 2 * Time.deltaTime;
                if (isCanUse[i] <= 0) {
                    isCanUse[i] = 0;
                }
            }
        }



        private void AddBullet(object data) {
            ChatItemData ch = data as ChatItemData;
            if (ch.channel != ChatEnums.ChatChannelType.shijie && ch.channel != ChatEnums.ChatChannelType.bangpai &&
                ch.channel != ChatEnums.ChatChannelType.duiwu) {
                return;
            }

            if (ch.content != null && ch.content.Length >= 2) {
                if (ch.content.Substring(0, 2) == "17") {
                    return;
                }
            }

            BulletItem item = null;
            if (perfabs.Count > 0) {
                item = perfabs[0];
                perfabs.RemoveAt(0);
            }
            else {
                item = new BulletItem(GameObject.Instantiate(this.prefab, component.content.transform).transform, this);
            }

            int n = 0;
            // An empty lane wins first: the item takes the first lane with no active items.
            for (int j = 0; j < itemCount.Count; j++) {
                if (itemCount[j] <= 0) {
                    item.SetData(ch, j);
                    dic.Add(item);
                    itemCount[j]++;
                    return;
                }
            }

            // Otherwise it takes the first lane with zero backlog, or else the one with the
            // smallest backlog. Backlogs [30, 10, 20] pick lane 1.
            for (int i = 0; i < isCanUse.Count; i++) {
                if (isCanUse[i] == 0) {
                    n = i;
                    break;
                }

                if (isCanUse[n] > isCanUse[i]) {
                    n = i;
                }
            }

            item.SetData(ch, n);
            dic.Add(item);
            itemCount[n]++;
        }


        public void DicClear(BulletItem item) {
            dic.Remove(item);
        }

        /// <summary>
        /// One pooled on-screen message: a Text whose transform is placed in a lane and tweened
        /// leftwards.
        /// </summary>
        public class BulletItem {
            public  Transform                transform;
            private Text                     Txt;
            public  GameObject               content;
            public  GameObject               cellItemPre;
            public  List<BagPropItem>        cellItemList = new List<BagPropItem>();
            private RectTransform            rect;
            public  MainBulletComments       win;
            public  Tween                    tween;
            /// <summary>
            /// Marker counted by GetCount. Each occurrence takes 23 off the backlog the message
            /// adds.
            /// </summary>
            private string                   specital          = "<t=1_";
            int                              idx;

            public BulletItem(Transform tf, MainBulletComments win) {
                transform = tf;
                rect      = tf.GetComponent<RectTransform>();
                Txt       = tf.GetComponent<Text>();
                this.win  = win;
            }

            public void SetData(ChatItemData data, int idx) {
                this.idx = idx;
                switch (data.channel) {
                    case ChatEnums.ChatChannelType.shijie: {
                        Txt.color = ColorUtil.HexToColor("fdfffe");
                        Txt.text = data.playerName + "：" + data.content;
                    }
                        break;
                    case ChatEnums.ChatChannelType.bangpai: {
                        Txt.color = ColorUtil.HexToColor("4eed3c");
                        Txt.text = Singleton<Lang>.Ins.Get("[门派]") + data.playerName + "：" + data.content;
                    }
                        break;
                    case ChatEnums.ChatChannelType.duiwu: {
                        Txt.color = ColorUtil.HexToColor("4ab5f3");
                        Txt.text = Singleton<Lang>.Ins.Get("[队伍]") + data.playerName + "：" + data.content;
                    }
                        break;
                }

                // Every message starts at x 400 on its lane's row.
                transform.localPosition = new Vector3(400, win.yPos - (idx * win.extraY), 0);
                // The tween waits backlog / 8 seconds, so a message queued behind longer ones
                // starts later. The backlog is read before this message's own length is added.
                Timer.Once(win.isCanUse[idx] / 8, Ani);
                int count = 0;
                if (data.content.Contains(specital)) { 
                    count = GetCount(data.content);
                }

                // Example: a 20-character line with no markers adds 20 + 12 = 32 to its lane's
                // backlog.
                win.isCanUse[idx] += (Txt.text.Length + 12 - 23 * count);
            }

            /// <summary>
            /// Counts non-overlapping ordinal matches, moving the search index past each match.
            /// </summary>
            public int GetCount(string content) {
                int count = 0;
                int index = 0;
                while ((index = content.IndexOf(specital, index, StringComparison.Ordinal)) != -1) {
                    count++;
                    index += specital.Length;
                }

                return count;
            }

            /// <summary>
            /// Returns the item to the pool and frees its slot in the lane's active count.
            /// </summary>
            public void OnAnieComple() {
                win.DicClear(this);
                win.perfabs.Add(this);
                win.itemCount[idx]--;
                if (win.itemCount[idx] < 0) {
                    win.itemCount[idx] = 0;
                }
            }

            public void Ani() {
                // The target x is -500 minus 24 per character. The duration (length + 74) / (speed
                // * 2) uses integer division, so length 20 and speed 10 give 94 / 20 = 4 seconds.
                tween = transform.DOLocalMoveX(-500 + (Txt.text.Length * -24), (Txt.text.Length + 74) / (win.speed * 2)).OnComplete(OnAnieComple);
            }

            public void clear() {
                // Cancels a pending Ani timer. If a tween is running, it invokes the completion
                // callback by hand so the item is pooled and its lane count drops, then kills the
                // tween.
                Timer.Clear(Ani);
                if (tween != null) {
                    tween.onComplete.Invoke();
                    tween.Kill();
                    tween = null;
                }

                // Parks the object far off screen until it is reused.
                transform.localPosition = new Vector3(-9999, -99999);
            }
        }
    }
}
