// Stand-in for Unity: UnityEngine.UI.ToggleGroup, keeping at most one of its toggles on (exactly one unless allowSwitchOff).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    public class ToggleGroup : UIBehaviour
    {
        private readonly List<Toggle> toggles = new List<Toggle>();

        public bool allowSwitchOff { get; set; }

        protected override void Start()
        {
            EnsureValidState();
            base.Start();
        }

        protected override void OnEnable()
        {
            EnsureValidState();
            base.OnEnable();
        }

        public void RegisterToggle(Toggle toggle)
        {
            if (!toggles.Contains(toggle))
                toggles.Add(toggle);
        }

        public void UnregisterToggle(Toggle toggle) => toggles.Remove(toggle);

        /// <summary>Switches off every other toggle of the group.</summary>
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            if (toggle == null || !toggles.Contains(toggle))
                return;
            foreach (var t in toggles.ToArray())
            {
                if (t == toggle)
                    continue;
                if (sendCallback)
                    t.isOn = false;
                else
                    t.SetIsOnWithoutNotify(false);
            }
        }

        /// <summary>With allowSwitchOff false, the first toggle goes on when none is; of several on, only the first stays on.</summary>
        public void EnsureValidState()
        {
            toggles.RemoveAll(t => t == null);
            if (!allowSwitchOff && !AnyTogglesOn() && toggles.Count != 0)
            {
                toggles[0].isOn = true;
                NotifyToggleOn(toggles[0]);
            }
            Toggle firstOn = null;
            foreach (var t in ActiveToggles())
            {
                if (firstOn == null)
                    firstOn = t;
                else
                    t.isOn = false;
            }
        }

        public bool AnyTogglesOn()
        {
            foreach (var t in toggles)
                if (t != null && t.isOn)
                    return true;
            return false;
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            foreach (var t in toggles.ToArray())
                if (t != null && t.isOn)
                    yield return t;
        }

        public Toggle GetFirstActiveToggle()
        {
            foreach (var t in ActiveToggles())
                return t;
            return null;
        }

        /// <summary>Switches every toggle off (allowSwitchOff is lifted meanwhile so the last one goes off too).</summary>
        public void SetAllTogglesOff(bool sendCallback = true)
        {
            bool old = allowSwitchOff;
            allowSwitchOff = true;
            foreach (var t in toggles.ToArray())
            {
                if (sendCallback)
                    t.isOn = false;
                else
                    t.SetIsOnWithoutNotify(false);
            }
            allowSwitchOff = old;
        }
    }
}
