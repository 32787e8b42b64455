/*
 * Binds a popup's mask, three buttons, title labels and one embedded item row by resolving fixed
 * child paths once in the constructor. The row's labels are read directly through the
 * CurStateDungeonWuxingPrizeItem path rather than through a separate item binder. Renaming or
 * moving that node in the prefab therefore breaks this constructor.
 */
using UnityEngine;
using HotUpdate.Play;
using HotUpdate.UI;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class DungeonWuxingPrizePopComponent : ComponentBase
    {
        [HideInInspector]public S3Button mask;
        [HideInInspector]public S3Button prize1;
        [HideInInspector]public S3Button prize2;
        [HideInInspector]public S3Button closeBtn;
        [HideInInspector]public Image container;
        [HideInInspector]public Text title;
        [HideInInspector]public Text level;
        [HideInInspector]public Text level_Txt;
        [HideInInspector]public Text num1;
        [HideInInspector]public Text num2;
        [HideInInspector]public GameObject prizePack;
        public DungeonWuxingPrizePopComponent(Transform transform) : base(transform) { 
            // Mask is a direct child of the root, outside Container, and must carry an S3Button.
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            prize1 = mTransform.Find("Container/Top/Prize1").GetComponent<S3Button>();
            prize2 = mTransform.Find("Container/Top/Prize2").GetComponent<S3Button>();
            closeBtn = mTransform.Find("Container/Top/CloseBtn").GetComponent<S3Button>();
            container = mTransform.Find("Container").GetComponent<Image>();
            title = mTransform.Find("Container/Top/Title").GetComponent<Text>();
            level = mTransform.Find("Container/Top/Level").GetComponent<Text>();
            // These three labels sit under the same CurStateDungeonWuxingPrizeItem node. They
            // mirror the paths DungeonWuxingPrizeItemComponent resolves relative to its own root.
            level_Txt = mTransform.Find("Container/PrizeGrp/CurStateDungeonWuxingPrizeItem/Icon_Ima/Level_Txt").GetComponent<Text>();
            num1 = mTransform.Find("Container/PrizeGrp/CurStateDungeonWuxingPrizeItem/Num1").GetComponent<Text>();
            num2 = mTransform.Find("Container/PrizeGrp/CurStateDungeonWuxingPrizeItem/Num2").GetComponent<Text>();
            // Only the GameObject is kept for PrizePack; no component on it is fetched.
            prizePack = mTransform.Find("Container/PrizeGrp/PrizePack").gameObject;
        } 
    }
}
