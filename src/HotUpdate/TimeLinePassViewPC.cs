/*
 * PC cutscene skip view. It shows the configured shortcut key in a badge and treats a press of
 * that key like a click. OnInited assigns btn and the badge widgets before calling base.OnInited,
 * which attaches the stop action to btn. Each registration refreshes the key label, sizes the
 * badge from its text length and adds the key listener, which OnUnRegister removes. OnKeyDown
 * ignores presses less than one second after the last accepted one.
 */
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.Play;
using HotUpdate.UI;
namespace HotUpdate
{
    public class TimeLinePassViewPC : TimeLinePassViewBase
    {
        private Text keyCodeText;
        private RectTransform keyCodeRect;
        private float keyDownTime = Time.time;

        public TimeLinePassViewPC()
        {
            LoadViewPrefab("TimeLine/TimeLinePassViewPC.prefab");
        }

        protected override void OnInited()
        {
            btn = Transform.GetComponent<HotUpdate.UIExtern.S3Button>();
            Transform transform = Transform.Find("keyCodeItem/keyBg_Img").transform;
            GameObjectUtil.SetActive(transform, true);
            keyCodeText = transform.Find("keyCode_Txt").GetComponent<Text>();
            keyCodeRect = transform.GetComponent<RectTransform>();
            base.OnInited();
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            keyCodeText.text = GlobalModule.pickOrSkipShortcutKey;
            keyCodeText.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            // Badge width grows 7 per character plus 15 padding: a five-character key name gives 5
            // * 7 + 15 = 50 by 20.
            keyCodeRect.sizeDelta = new Vector2(keyCodeText.text.Length * 7 + 15, 20);
            UIController.Ins.AddKeyDownListener(OnKeyDown);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            UIController.Ins.RemoveKeyDownListener(OnKeyDown);
        }
        private void OnKeyDown()
        {
            if (Input.GetKeyDown(GlobalModule.pickOrSkipShortcutKeyCode))
            {
                // Presses within one second of the last accepted press are dropped, so a held or
                // repeated key fires the click at most once per second.
                if (Time.time - keyDownTime < 1f)
                    return;
                keyDownTime = Time.time;
                btn.OnClickEvent();
            }
        }
    }
}
