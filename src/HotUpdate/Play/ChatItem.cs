/*
 * Shows one chat entry. SetData stores the entry and its index, and hides the whole object when
 * the entry is null. Otherwise it keeps active only the child whose position matches the entry's
 * view type. Init caches the RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ChatItem : MonoBehaviour
    {
        public int ItemIndex { get;private set; }
        RectTransform rectTrans;
        public void Init()
        {
            rectTrans = this.transform as RectTransform;
        }

        ChatItemData data;
        public void SetData(ChatItemData data, int itemIndex)
        {
            this.data = data;
            this.ItemIndex = itemIndex;
            if (data == null)
            {
                GameObjectUtil.SetActive(this.transform.gameObject, false);
                return;
            }
            switch (data.itemType)
            {
                case ChatEnums.ChatViewType.other: SetOtherItemInfo(); break;
                case ChatEnums.ChatViewType.self: SetSelfItemInfo(); break;
            }
            // The enum value is used as a child index: a type whose int value is 1 leaves child 1
            // active and every other child hidden.
            int t = (int)data.itemType;
            for (int i = 0; i < this.transform.childCount; i++)
            {
                GameObjectUtil.SetActive(this.transform.GetChild(i), i == t);
            }
            GameObjectUtil.SetActive(this.transform.gameObject, true);
        }

        private void SetSelfItemInfo()
        {
        }

        private void SetOtherItemInfo()
        {
        }
    }
}
