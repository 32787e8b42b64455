/*
 * Holds one tip's text and icon path for MessageObject.Show; Set fills both fields and Clear
 * resets them to empty strings.
 */
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    class PopMessage
    {
       public string tip;
       public string iconPath;

        //设置要传导musgObject的数据
        public void Set(string tip, string iconPath)
        {
            this.tip = tip;
            this.iconPath = iconPath;
        }

        //清除数据
        public void Clear()
        {
            this.tip = string.Empty;
            this.iconPath = string.Empty;
        }

    }
}
