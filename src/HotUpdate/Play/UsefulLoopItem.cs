/*
 * Cell for a saved quick phrase in chat. SetData shows the UseFulItem's text and names the
 * GameObject after its index. Pressing down on the background copies the text into the ChatWindow
 * input and hides the face panel's mask. The edit button marks the cell as selected.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using AOT;

namespace HotUpdate.Play
{
    public class UsefulLoopItem : LoopScrollCellItemDelegate
    {


        private Text txt;
        private S3Button button;
        private PointEvent pe;
        private ChatWindow window;

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            // The ChatWindow is looked up once, when the cell is initialized, and that reference
            // is kept for every later press.
            window = Singleton<WindowManager>.Ins.GetShowed<ChatWindow>();
            txt = transform.Find("bg/t").GetComponent<Text>();
            button = transform.Find("newBtn").GetComponent<S3Button>();
            button.OnClickEvent = SetSelectState;
            pe = transform.Find("bg").GetComponent<PointEvent>();
            pe.OnClickDownEvent = () =>
            {
                // Reads txt.text at press time, so it sends whatever SetData last wrote.
                window.SetInputStr(txt.text);
                // The null-conditional skips the mask call when ChatFaceWindow is not shown.
                Singleton<WindowManager>.Ins.GetShowed<ChatFaceWindow>()?.SetMaskState(false);
            };
            transform.Find("newBtn/t").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("编辑");
        }

        private void SetSelectState()
        {
            SetSelectedState(true, true);
        }

        public override void SetData(object data)
        {

            base.SetData(data);
            UseFulItem i = data as UseFulItem;
            // The object is named after the item's index, so index 3 gives the name "3".
            GameObject.name = i.index.ToString();
            txt.text = i.str;
        }

    }
}
