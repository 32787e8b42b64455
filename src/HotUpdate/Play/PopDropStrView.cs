/*
 * Shows item-gain notices as stacked floating labels. Show queues pooled messages, at most 20 and
 * dropping the oldest, and CheckShowNextTip moves them into at most three on-screen
 * MessageObjects. When more than three are showing or waiting, display time drops from 2 to 0.1
 * seconds so the backlog clears fast. A per-frame timer repositions the visible labels while any
 * are active, and each label's timeout callback returns it to its pool and pulls the next message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class PopDropStrView : UIView
    {
        /// <summary>
        /// Vertical gap between stacked labels, subtracted once per index in FrameUpdate.
        /// </summary>
        const float INTERVAL = 40f;
        const float SPPED_UP_SHOW_TIME = 0.1f;
        const float SHOW_TIME = 2f;
        
        //待显示队列
        Queue<PopMessage> allMessage = new Queue<PopMessage>();
        //正在显示的
        List<MessageObject> showing = new List<MessageObject>();

        Transform root;
        GameObject tmp;

        float time = SHOW_TIME;
        ObjectPool<MessageObject> objectPool;
        ObjectPool<PopMessage> messagePool;
        bool speedUp = false;
        public PopDropStrView()
        {
            LoadViewPrefab("PopWindows/PopDropStr.prefab");
        }


        protected override void OnInited()
        {
            base.OnInited();
            root = View.transform.Find("container");
            tmp = View.transform.Find("container/txtbg").gameObject;
            GameObjectUtil.SetActive(tmp, false);
            // messagePool recycles queued text/icon pairs; objectPool recycles label objects
            // cloned from the hidden template tmp.
            messagePool = new ObjectPool<PopMessage>(()=> { return new PopMessage();},0, 30, null, null, RestoreMessage);
            objectPool = new ObjectPool<MessageObject>(CreateObject, 0, 5, DestoryObject, null, null);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(HotUpdate.Event.EventUnityType.Update, OnUpdate);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();

            EventModule.Ins.WatchEvent(HotUpdate.Event.EventUnityType.Update, OnUpdate);

            if (isTimer)
            {
                isTimer = false;
                Timer.Clear(FrameUpdate);
            }

            while (allMessage.Count > 0)
            {
                messagePool.Restore(allMessage.Dequeue());
            }

            // Walks from the end so indices stay valid if Release removes the entry from showing.
            i = showing.Count - 1;
            while (i >= 0)
            {
                showing[i].Release();
                i--;
            }
            showing.Clear();
        }

        void OnUpdate()
        {
           
        }

        public override bool Destroy()
        {
            if (base.Destroy())
            {
                objectPool.Clear();
                objectPool = null;
                messagePool.Clear();
                messagePool = null;
                return true;
            }
            return false;
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            var item = data as CommonItemData;
            string icon = UIAssetDefine.AtLoadItem + item.ItemBaseDB.icon;
            string str = string.Format("<color={0}>{1}*{2}</color>", UIConfigure.GetFontColor(item.ItemBaseDB.quality), Lang.Ins.DBGet(item.ItemBaseDB.name), item.GetNum());
            
            Show(str,icon);
        }

        public void Show(string str, string icon)
        {
            // Caps the backlog at 20: with 20 queued, the oldest goes back to the pool before the
            // new one is added.
            while (allMessage.Count >= 20)
            {
                 messagePool.Restore(allMessage.Dequeue());
            }            
            
            msg = messagePool.Take();
            msg.Set(str, icon);
            allMessage.Enqueue(msg);

            if (!speedUp && (showing.Count + allMessage.Count) > 3)
            {
                speedUp = true;
                time = SPPED_UP_SHOW_TIME;
                UpSpeedShowing();
            }
            
            CheckShowNextTip();
        }

        void UpSpeedShowing()
        {
            i = 0;
            // Every showing entry except the last in the list gets the short time; with 3 showing,
            // indices 0 and 1 are shortened.
            count = showing.Count - 1;
            while (i < count)
            {
                msgObj = showing[i];
                msgObj.ChanngeTime(SPPED_UP_SHOW_TIME);
                i++;
            }
        }

        void CheckShowNextTip()
        {
            // At most three labels are shown at once; further messages wait until a timeout frees
            // a slot.
            if (showing.Count >= 3)
            {
                return;
            }

            if (allMessage.Count == 0)
            {
                if (showing.Count == 0)
                {
                    isTimer = false;
                    Timer.Clear(FrameUpdate);
                }
                return;
            }

            // Speed-up turns off again once showing plus queued is three or fewer, so later labels
            // get the full two seconds.
            if (!speedUp && (showing.Count + allMessage.Count) > 3)
            {
                speedUp = true;
                time = SPPED_UP_SHOW_TIME;
                UpSpeedShowing();
            }
            else if(speedUp && (showing.Count + allMessage.Count) <= 3)
            {
                speedUp = false;
                time = SHOW_TIME;
            }

            msgObj = objectPool.Take();
            msg = allMessage.Dequeue();
            msgObj.Show(msg, time);
            showing.Add(msgObj);
            // msg goes back to messagePool right after Show and can be handed out again by the
            // next Take.
            messagePool.Restore(msg);

            if (!isTimer)
            {
                isTimer = true;
                Timer.FrameLoop(1, FrameUpdate);
            }
        }

        /// <summary>
        /// Scratch fields shared by several methods, whose values carry no meaning between calls,
        /// except isTimer, which marks that FrameUpdate is registered.
        /// </summary>
        int i, count;
        bool isTimer;
        MessageObject msgObj;
        PopMessage msg;
        void FrameUpdate()
        {
            count = showing.Count;
            if (count == 0)
            {
                return;
            }
            i = 0;
            while (i < count)
            {
                if (i >= 3)
                {
                    break;
                }
                // The Y offset is 60 + count*10 - i*40: with 3 showing, labels sit at 90, 50 and
                // 10; with one, at 70.
                showing[i].SetPosition(60 + (count * 10) - i * INTERVAL);
                i++;
            }
        }

        /// <summary>
        /// Runs when a label's display time ends: its object returns to the pool and a waiting
        /// message, if any, takes the freed slot.
        /// </summary>
        void MessageOjbectTimeOutCallback(MessageObject obj)
        {
           objectPool.Restore(obj);
           CheckShowNextTip();
        }

        void RemoveMessageOjbect(MessageObject obj)
        {
            showing.Remove(obj);
        }
        
        MessageObject CreateObject()
        {
            var tempObj = GameObject.Instantiate(tmp);
            tempObj.SetActive(true);
            var rst = new MessageObject(this, tempObj.transform, root, RemoveMessageOjbect, MessageOjbectTimeOutCallback);
            return rst;
        }

        void DestoryObject(MessageObject obj)
        {
            obj.Release();
        }


        void RestoreMessage(PopMessage message)
        {
            message.Clear();
        }
    }
}
