/*
 * Shows one line of text in a scroll-list cell: Initialize finds the DesTxt child, and SetData
 * writes data.ToString() into it.
 */
using HotUpdate;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class RunePropteryItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private UI.BaseView win;
        private Text propteryTxt;

        public RunePropteryItem(UI.BaseView basewin)
        {
            win = basewin;
        }
        
        public override void Initialize( LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            InitCom(transform);
        }

        private void InitCom(Transform transform)
        {
            this.transform = transform;
            propteryTxt = this.transform.Find("DesTxt").GetComponent<Text>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // A null data leaves the previous text in place.
            if (data != null)
            {
                propteryTxt.text = data.ToString();
            }
        }
    }
}
