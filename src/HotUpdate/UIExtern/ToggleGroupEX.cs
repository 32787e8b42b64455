/*
 * Turns the other ToggleEX children off when one turns on and reports each change through
 * onChildSwitch with the toggle's index and data. Toggles reach OnChildChanged through the groupEX
 * link set in Register; the child list is built on first access.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 开关组：childs 为组内的 ToggleEX（默认是子节点上的），同一时间最多一个打开；
    /// 子开关变化时调用 onChildSwitch(序号, 是否打开, 子开关的 data)。
    /// </summary>
    public class ToggleGroupEX : ToggleGroup
    {
        /// <summary>
        /// 子开关变化：序号、是否打开、data
        /// </summary>
        public Action<int, bool, object> onChildSwitch;

        private List<ToggleEX> children;

        public List<ToggleEX> childs
        {
            get
            {
                if (children == null)
                {
                    children = new List<ToggleEX>();
                    // Includes inactive objects; toggles created later join only through AddChild.
                    foreach (var toggle in GetComponentsInChildren<ToggleEX>(true))
                    {
                        Register(toggle);
                    }
                }
                return children;
            }
        }

        public void AddChild(ToggleEX toggle)
        {
            if (!childs.Contains(toggle))
            {
                Register(toggle);
            }
        }

        private void Register(ToggleEX toggle)
        {
            children.Add(toggle);
            toggle.groupEX = this;
            toggle.Listen();
        }

        /// <summary>
        /// 关掉组内所有开关（关的时候允许全关），sendCallback 时关掉的开关照常通知
        /// </summary>
        public new void SetAllTogglesOff(bool sendCallback = true)
        {
            bool old = allowSwitchOff;
            // Without this, OnChildChanged would turn the last toggle back on; the base call
            // afterwards clears toggles registered with the built-in group.
            allowSwitchOff = true;
            foreach (var toggle in childs)
            {
                if (sendCallback)
                    toggle.isOn = false;
                else
                    toggle.SetIsOnWithoutNotify(false);
            }
            allowSwitchOff = old;
            base.SetAllTogglesOff(sendCallback);
        }

        internal virtual void OnChildChanged(ToggleEX toggle, bool isOn)
        {
            // Index is -1 for a toggle not in childs. Switching the others off re-enters here with
            // isOn false, so with A on and B clicked, onChildSwitch gets (A, false) before (B,
            // true).
            int index = childs.IndexOf(toggle);
            if (isOn)
            {
                // 打开一个，其他的关掉
                foreach (var other in childs)
                {
                    if (other != toggle && other.isOn)
                    {
                        other.isOn = false;
                    }
                }
            }
            else if (!allowSwitchOff && !childs.Exists(t => t.isOn))
            {
                // 不允许全关：恢复打开，不再通知
                toggle.SetIsOnWithoutNotify(true);
                // The toggle's own OnValueChangeEvent has already received false; onChildSwitch is
                // skipped.
                return;
            }
            onChildSwitch?.Invoke(index, isOn, toggle.data);
        }
    }
}
