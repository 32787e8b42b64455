/*
 * Cell showing one past chat entry. SetData casts the data to ChatItemData and shows its content
 * in the emoji/cback text. Clicking btn marks this cell as selected through the base class.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class HistoryLoopItem : LoopScrollCellItemDelegate
    {

        private Text emojText;
        private S3Button btn;

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            emojText = transform.Find("emoji/cback").GetComponent<Text>();
            btn = transform.Find("btn").GetComponent<S3Button>();
            btn.OnClickEvent = SetSelectState;
        }

        private void SetSelectState()
        {
            SetSelectedState(true, true);
        }

        public override void SetData(object data)
        {

            base.SetData(data);
            ChatItemData d =(ChatItemData)data;
            emojText.text = d.content;
        }
    }
}
