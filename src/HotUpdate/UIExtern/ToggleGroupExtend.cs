namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 开关组扩展
    /// </summary>
    public static class ToggleGroupExtend
    {
        /// <summary>
        /// 关掉组内所有开关，不发通知；之后再打开任意一个都会重新通知
        /// </summary>
        public static void SetAllToggleExOff(this ToggleGroupEX group)
        {
            if (group == null) return;
            foreach (var toggle in group.childs)
            {
                toggle.SetIsOnWithoutNotify(false);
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
                    toggle.SetIsOnWithoutNotify(false);
                }
            }
        }
    }
}
