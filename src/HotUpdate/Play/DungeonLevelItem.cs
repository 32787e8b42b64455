/*
 * A scroll cell that shows one level number in DungeonPageWindow and reports clicks back through
 * OnChangeLevel. The number is written into two texts, and SetColor picks which one is visible,
 * switching between a plain coloured style and the second text. SetScale resizes the inner Trans
 * node.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DungeonLevelItem : LoopScrollCellItemDelegate
    {
        private Text levelTxt;
        private Text level1Txt;
        /// <summary>
        /// Holds the Trans child, not the cell root, so SetScale scales only that node.
        /// </summary>
        private Transform transform;
        private DungeonPageWindow win;
        private Color lineColor = new Color(0.02f, 0.094f, 0.094f);
        public int Level{ get; set; }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            win = Singleton<WindowManager>.Ins.Get<DungeonPageWindow>();
            this.transform = transform.Find("Trans").transform;
            transform.Find("Trans").GetComponent<S3Button>().OnClickEvent = OnClickEvent;
            levelTxt = transform.Find("Trans/text").GetComponent<Text>();
            level1Txt = transform.Find("Trans/text1").GetComponent<Text>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // Null data leaves Level and both texts as they were.
            if(data == null)
                return;
            Level = (int)data;
            // A level of 0 shows blank text, and OnClickEvent ignores clicks on it.
            var level = Level != 0 ? string.Format("{0}", Level) : "";
            level1Txt.text = levelTxt.text = level;
        }

        public void SetScale(Vector3 scale)
        {
            transform.localScale = scale;
        }

        public void SetColor(Color color, bool outLine = false)
        {
            if(outLine)
            {
                GameObjectUtil.SetActive(levelTxt, false);
                GameObjectUtil.SetActive(level1Txt, true);
                return;
            }
            GameObjectUtil.SetActive(levelTxt, true);
            GameObjectUtil.SetActive(level1Txt, false);
            // The colour applies only to levelTxt; level1Txt keeps its own styling.
            if (levelTxt.color == color)
                return;
            levelTxt.color = color;
        }

        private void OnClickEvent()
        {
            if (Level != 0)
                win.OnChangeLevel(Level);
        }
    }
}
