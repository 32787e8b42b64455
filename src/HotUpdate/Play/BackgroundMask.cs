/*
 * Finds the map item whose name contains "BackgroundMask" and keeps its BackgroundMaskEffect. It
 * then drives that effect: SetMap finds it and switches it off, SetChangeColor passes on a color
 * and interval and switches it on, and SetPosition moves only its x. Every method checks the
 * stored effect for null first, so nothing happens when no such item was found.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class BackgroundMask : Singleton<BackgroundMask>
    {
        private BackgroundMaskEffect effect;
        public void SetMap(NewMap map)
        {
            GetComponent(map);
            Enabled(false);
        }

        public override void Clean()
        {
            //这里不销毁特效，只清空引用
            effect = null;
        }

        /// <summary>
        /// 改变背景墙位置
        /// </summary>
        public void SetPosition(float x)
        {
            if (effect != null)
                effect.transform.position = new Vector3(x, effect.transform.position.y, effect.transform.position.z);
        }
        
        public void SetChangeColor(int color,float intervalTime)
        {
            effect?.SetChangeColor(color,intervalTime);
            Enabled(true);
        }

        ///设置开/关
        public void Enabled(bool enabled)
        {
            if (effect != null)
            {
                GameObjectUtil.SetActive(effect.gameObject, enabled);
                // The GameObject's active flag and the effect's Running flag are always set
                // together, so the two stay in step.
                effect.Running = enabled;
            }
        }

        private void GetComponent(NewMap map)
        {
            // A missing or empty item collection returns early and does not reset the field, so
            // any effect found for an earlier map stays in place.
            if (map.MapAsset.MapItems == null || map.MapAsset.MapItems.Count <= 0) return;
            foreach (var valuesItem in map.MapAsset.MapItems)
            {
                var item = valuesItem.Value;
                // The first item in dictionary enumeration order whose name contains the substring
                // wins, and the break ignores any later matches.
                if (item.name.Contains("BackgroundMask") == false)
                    continue;
                effect = item.GetComponent<BackgroundMaskEffect>();
                break;
            }
        }
    }
}
