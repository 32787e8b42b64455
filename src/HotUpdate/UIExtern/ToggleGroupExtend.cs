/*
 * Extension helpers that turn a ToggleGroupEX's toggles off silently, so the group's rule against
 * all being off never reverts them.
 */
namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 开关组扩展
    /// </summary>
    public static class ToggleGroupExtend
    {
        /// <summary>
        /// 关掉组内所有开关，关掉的开关通知 onChildSwitch(序号, false, data)（不受 allowSwitchOff 限制，
        /// 各界面借此关掉页签的子界面）；之后再打开任意一个都会重新通知
        /// </summary>
        public static void SetAllToggleExOff(this ToggleGroupEX group)
        {
            if (group == null) return;
            for (int i = 0; i < group.childs.Count; i++)
            {
                ToggleEX toggle = group.childs[i];
                if (toggle.isOn)
                {
                    // Silent, so neither the toggle's OnValueChangeEvent nor OnChildChanged runs;
                    // onChildSwitch is called directly with the list index.
                    toggle.SetIsOnWithoutNotify(false);
                    group.onChildSwitch?.Invoke(i, false, toggle.data);
                }
            }
        }

        /// <summary>
        /// 让当前打开的开关在下次被设为打开时重新发通知（先不发通知地关掉）
        /// </summary>
        public static void ReActiveIsonEvents(this ToggleGroupEX group)
        {
            if (group == null) return;
            foreach (var toggle in group.childs)
            {
                if (toggle.isOn)
                {
                    // No callback now; since a toggle only notifies on a change, a later isOn =
                    // true fires again.
                    toggle.SetIsOnWithoutNotify(false);
                }
            }
        }
    }
}
