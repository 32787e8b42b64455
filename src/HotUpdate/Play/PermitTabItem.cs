/*
 * A tab cell for a loop scroll view. Initialize finds the "Trans" node and its two text children
 * and hooks the button click. SetHighlight shows exactly one of the two texts, recoloured for the
 * selected or normal state. SetScale resizes the "Trans" node, not the cell root.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    //战令界面主线或支线页签Item
    public class PermitTabItem : LoopScrollCellItemDelegate
    {
        Transform trans;
        Text text;
        Text text1;

        private PermitWindow win;
        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// Colour for the highlighted text (text1).
        /// </summary>
        private Color color = new Color(1f, 0.96f, 0f);
        /// <summary>
        /// Colour for the normal text (text).
        /// </summary>
        private Color color1 = new Color(0.18f, 0.17f, 0.19f);

        public PermitTabItem(PermitWindow win)
        {
            this.win = win;
        }

        /// <summary>
        /// The prefab must contain "Trans", "Trans/text" and "Trans/text1", each with the component
        /// requested here.
        /// </summary>
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            trans = transform.Find("Trans");
            trans.GetComponent<S3Button>().OnClickEvent = OnClickEvent;
            text = transform.Find("Trans/text").GetComponent<Text>();
            text1 = transform.Find("Trans/text1").GetComponent<Text>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
        }

        /// <summary>
        /// The two texts are never shown at once: highlighting swaps text for text1, and clearing
        /// it swaps back.
        /// </summary>
        public void SetHighlight(bool isHigh)
        {
            if (isHigh)
            {
                text1.color = color;
                text.gameObject.SetActive(false);
                text1.gameObject.SetActive(true);
            }
            else
            {
                text.color = color1;
                text.gameObject.SetActive(true);
                text1.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The scale goes on the inner "Trans" node, so the cell's layout size is unchanged.
        /// </summary>
        public void SetScale(Vector3 scale)
        {
            trans.transform.localScale = scale;
        }

        void OnClickEvent()
        {
            
        }
    }
}
