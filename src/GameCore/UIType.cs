/*
 * Describes a UI by resource path, taking Name as the text after the last '/'. Each constructor
 * and each SetType call registers the instance in UITypes.UITypesDic under that name, so a later
 * instance with the same name replaces the entry. Equality and hash code follow Path, so two
 * instances with the same path count as equal.
 */
using cfg;
using UnityEngine;

namespace GameCore
{
    public class GetUIAsyncEvent
    {
        public UIType uIType;
        public bool show = true;
    }
    /// <summary>
    /// UI类型
    /// </summary>
    public class UIType
    {
        public string Path { get; private set; }
        public string Name { get; private set; }
        public int UIOffset { get; private set; }
        public UIType(string path)
        {
            Path = path;
            // With no '/', LastIndexOf gives -1, so Name is the whole path; "UI/Shop/ShopPanel"
            // gives "ShopPanel".
            Name = path.Substring(path.LastIndexOf('/') + 1);
            UITypes.UITypesDic[Name] = this;
        }

        public UIType(string path, int uiOffset)
        {
            Path = path;
            Name = path.Substring(path.LastIndexOf('/') + 1);
            UIOffset = uiOffset;
            UITypes.UITypesDic[Name] = this;
        }

        public void SetType(string path)
        {
            Path = path;
            Name = path.Substring(path.LastIndexOf('/') + 1);
            UITypes.UITypesDic[Name] = this;
        }

        public override string ToString()
        {
            return $"UIType {Name}({Path})";
        }

        public override bool Equals(object obj)
        {
            UIType uIType = obj as UIType;
            if (uIType != null)
            {
                if (Path == uIType.Path)
                {
                    return true;
                }
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return Path.GetHashCode();
        }
    }
}
