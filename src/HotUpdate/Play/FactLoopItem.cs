/*
 * Chat-face cell. SetData takes a ChatFaceDB, takes the first run of digits in its icon name, and
 * writes the emoji tag "<t=1_N>" into an EmojiText, so "face12" becomes "<t=1_12>". An icon name
 * with no digits has no match at index 0.
 */
using HotUpdate.UIExtern;
using System.Text.RegularExpressions;
using UnityEngine;

namespace HotUpdate.Play
{
    public class FactLoopItem : LoopScrollCellItemDelegate
    {
        private EmojiText icon;
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            icon = transform.Find("Icon").GetComponent<EmojiText>();
        }


        public override void SetData(object data)
        {
            base.SetData(data);
            var collection = Regex.Matches((data as ChatFaceDB).iconName, "([0-9]+)");
            icon.text = "<t=1_" + collection[0].Value + ">";
        }
    }
}
