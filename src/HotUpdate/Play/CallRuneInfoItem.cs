/*
 * Fills one rune entry in the rune info popup with a quality background, a rune icon and drop
 * odds, loading textures through the popup found when the item is built. SetData also makes the
 * entry visible.
 */
using AOT;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CallRuneInfoItem
    {
        Transform transform;
        
        Image bg;
        Image icon;
        Text txt;

        CallRuneInfoPopWindow win;

        public CallRuneInfoItem(Transform transform)
        {
            this.transform = transform;
            bg = transform.Find("Bg").GetComponent<Image>();
            icon = transform.Find("Icon").GetComponent<Image>();
            txt = transform.Find("Txt").GetComponent<Text>();
            // This is null when the popup isn't showing, and then both texture loads are skipped.
            win = Singleton<WindowManager>.Ins.GetShowed<CallRuneInfoPopWindow>();
        }

        public void SetData(int runeId, float odds)
        {
            SetActive(true);
            RuneDB db = DB.Get<RuneDB>(runeId);
            win?.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(db.quality), bg);
            win?.LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, icon);
            // Odds arrive scaled by 100; for example, 550 becomes 5.50%.
            txt.text = (odds*0.01f).ToString("0.00") + "%";
        }

        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(transform.gameObject, isActive);
        }
    }
}
