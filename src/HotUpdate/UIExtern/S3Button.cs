/*
 * Extends Unity's Button with a click sound, press scaling, separate down and up callbacks, and
 * ways to block or grey the button. Clicks reach OnClickEvent through a single onClick listener,
 * added the first time the property is set. Down and up events come from the overridden pointer
 * handlers. Respond combines the two block flags with interactable and gates both clicks and
 * presses. Paint swaps the material of every child Graphic to produce the grey look.
 */
using System;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 按钮：点击、按下、抬起分别调用 OnClickEvent、OnClickDownEvent、OnClickUpEvent，点击时播放
    /// clickSound，按下时按 animType 缩放。
    /// 置灰（SetGray）只改外观；不响应（SetUnRespond）置灰并忽略点击；逻辑不响应（SetLogicUnRespond）
    /// 只忽略点击；SetDefault 恢复。
    /// </summary>
    public class S3Button : Button, IClickEvent
    {
        /// <summary>
        /// 点击音效
        /// </summary>
        public ClickSound clickSound = ClickSound.NONE;

        /// <summary>
        /// 按下动画
        /// </summary>
        public BtnAnimType animType = BtnAnimType.None;

        private bool listening;
        private bool unRespond;
        private bool logicUnRespond;
        private Vector3 normalScale = Vector3.one;
        private Action onClickEvent;

        public Action OnClickEvent
        {
            get { return onClickEvent; }
            set
            {
                onClickEvent = value;
                // The listening flag adds OnClicked only once, so reassigning OnClickEvent
                // replaces the callback instead of stacking listeners. ClearClickEvent leaves the
                // listener in place, and OnClicked then invokes nothing.
                if (!listening)
                {
                    listening = true;
                    onClick.AddListener(OnClicked);
                }
            }
        }

        public Action OnClickDownEvent { get; set; }

        public Action OnClickUpEvent { get; set; }

        /// <summary>
        /// 是否置灰
        /// </summary>
        public bool IsGray { get; private set; }

        /// <summary>
        /// 是否正在按下
        /// </summary>
        public bool IsPress { get; private set; }

        protected bool Respond
        {
            // All three must allow it; logicUnRespond blocks input without changing how the button
            // looks.
            get { return !unRespond && !logicUnRespond && interactable; }
        }

        private void OnClicked()
        {
            // The sound plays only for a click that passes Respond, and before the callback runs.
            if (!Respond) return;
            ClickSoundUtil.Play(clickSound);
            onClickEvent?.Invoke();
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            // Base handling runs first, so Selectable's own state updates even when the press is
            // ignored.
            if (!Respond) return;
            PressDown();
            OnClickDownEvent?.Invoke();
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            // Tests IsPress rather than Respond, so a press that began while responding still gets
            // its up event and restored scale even if blocking was switched on in between.
            if (!IsPress) return;
            PressUp();
            OnClickUpEvent?.Invoke();
        }

        protected virtual void PressDown()
        {
            IsPress = true;
            // The current scale is saved at each press and restored in PressUp. A scale of 1
            // becomes 1.1 for Big or 0.9 for Little; None leaves it alone.
            normalScale = transform.localScale;
            switch (animType)
            {
                case BtnAnimType.Big:
                    transform.localScale = normalScale * 1.1f;
                    break;
                case BtnAnimType.Little:
                    transform.localScale = normalScale * 0.9f;
                    break;
            }
        }

        protected virtual void PressUp()
        {
            IsPress = false;
            if (animType != BtnAnimType.None)
            {
                transform.localScale = normalScale;
            }
        }

        /// <summary>
        /// 强制结束按下（不调用 OnClickUpEvent）
        /// </summary>
        public void ForcePressUp()
        {
            if (IsPress)
            {
                // Only IsPress and the scale are reset; OnClickUpEvent is not called.
                PressUp();
            }
        }

        public void ClearClickEvent()
        {
            onClickEvent = null;
            OnClickDownEvent = null;
            OnClickUpEvent = null;
        }

        /// <summary>
        /// 置灰：按钮下所有图形换成灰色材质，SetDefault 恢复。调用处在按钮须显示为不可用时传 true 或 false
        /// 皆有（如 SetDefault 之后条件不满足时 SetGray(false)），两者都置灰，这里不读 flag。
        /// </summary>
        public void SetGray(bool flag = true)
        {
            Paint(true);
        }

        private void Paint(bool gray)
        {
            IsGray = gray;
            // Passing true includes inactive children, so graphics shown later already carry the
            // right material. A null material returns each graphic to its default.
            foreach (var graphic in GetComponentsInChildren<Graphic>(true))
            {
                graphic.material = gray ? UIStaticTemplate.GrayMat : null;
            }
        }

        /// <summary>
        /// 不响应点击并置灰
        /// </summary>
        public void SetUnRespond(bool value)
        {
            unRespond = value;
            // Passing false also clears a grey look set earlier by SetGray.
            Paint(value);
        }

        /// <summary>
        /// 不响应点击，外观不变
        /// </summary>
        public void SetLogicUnRespond(bool value = true)
        {
            logicUnRespond = value;
        }

        /// <summary>
        /// 恢复：不置灰，响应点击
        /// </summary>
        public void SetDefault()
        {
            unRespond = false;
            logicUnRespond = false;
            Paint(false);
        }

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }
    }
}
