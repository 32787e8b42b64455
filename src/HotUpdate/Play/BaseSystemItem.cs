/*
 * Base for main-screen system icons. It holds the config record and the layout keys priority,
 * iconRegion and iconRow. Its Show, Close, SetGray and OnChangeLanguage hooks do nothing until a
 * subclass overrides them.
 */
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public abstract class BaseSystemItem
    {
        public virtual Vector3 position { get; }
        public virtual Vector3 pivot { get; }
        public virtual Vector2 sizeDelta { get; }

        public SystemDB db { get; set; }
        public int priority { get; set; }
        public int iconRegion { get; set; }
        public int iconRow { get; set; }
        public virtual Transform transform { get; }
        public virtual Transform root { get; }

        public virtual void Show()
        {
        }

        public virtual void SetGray()
        {
        }

        public virtual void Close()
        {
        }

        /// <summary>
        /// Routes a visibility flag to Show or Close, so subclasses only implement those two.
        /// </summary>
        public void SetActive(bool active)
        {
            if (active)
            {
                Show();
            }
            else
            {
                Close();
            }
        }
        public virtual void OnChangeLanguage()
        {
        }
    }
}
