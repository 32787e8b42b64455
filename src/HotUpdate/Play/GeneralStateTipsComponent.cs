/*
 * Binds a tips popup's nodes to fields once in the constructor, so its texts, buttons and
 * attribute containers can be reached directly. Everything except the Mark button sits under
 * Bg_Ima. Several nodes are nested under texts: CurLevel_Txt and CurAttr under CurState_Txt, and
 * NextState_Txt and NextAttr under NextTarget_Txt. Paths resolve relative to mTransform, and a
 * missing one throws during construction.
 */
using UnityEngine;
using UnityEngine.UI;
using Google.Protobuf;
using Google.Protobuf.Collections;
using HotUpdate.Play;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class GeneralStateTipsComponent : ComponentBase
    {
        [HideInInspector]    public S3Button mark;
        [HideInInspector]    public S3Button active_Btn;
        [HideInInspector]    public Image bg_Ima;
        [HideInInspector]    public Image huawen;
        [HideInInspector]    public Image image;
        [HideInInspector]    public Image line;
        [HideInInspector]    public Text tittle_Txt;
        [HideInInspector]    public Text curState_Txt;
        [HideInInspector]    public Text curLevel_Txt;
        [HideInInspector]    public Text nextTarget_Txt;
        [HideInInspector]    public Text nextState_Txt;
        [HideInInspector]    public Text active_Txt;
        [HideInInspector]    public Text noActive_Txt;
        [HideInInspector]    public Text full_txt;
        [HideInInspector]    public GameObject curAttr;
        [HideInInspector]    public GameObject nextAttr;
        public GeneralStateTipsComponent(Transform transform) : base(transform)
        {
            
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            // Active_Btn has two label children, Active_Txt and NoActive_Txt, each bound to its
            // own field below.
            active_Btn = mTransform.Find("Bg_Ima/Active_Btn").GetComponent<S3Button>();
            bg_Ima = mTransform.Find("Bg_Ima").GetComponent<Image>();
            huawen = mTransform.Find("Bg_Ima/Huawen").GetComponent<Image>();
            image = mTransform.Find("Bg_Ima/Huawen/Image").GetComponent<Image>();
            line = mTransform.Find("Bg_Ima/Line").GetComponent<Image>();
            tittle_Txt = mTransform.Find("Bg_Ima/Tittle_Txt").GetComponent<Text>();
            curState_Txt = mTransform.Find("Bg_Ima/CurState_Txt").GetComponent<Text>();
            curLevel_Txt = mTransform.Find("Bg_Ima/CurState_Txt/CurLevel_Txt").GetComponent<Text>();
            nextTarget_Txt = mTransform.Find("Bg_Ima/NextTarget_Txt").GetComponent<Text>();
            nextState_Txt = mTransform.Find("Bg_Ima/NextTarget_Txt/NextState_Txt").GetComponent<Text>();
            active_Txt = mTransform.Find("Bg_Ima/Active_Btn/Active_Txt").GetComponent<Text>();
            noActive_Txt = mTransform.Find("Bg_Ima/Active_Btn/NoActive_Txt").GetComponent<Text>();
            full_txt = mTransform.Find("Bg_Ima/Full_txt").GetComponent<Text>();
            // curAttr and nextAttr are bound as GameObjects rather than components, so these
            // lookups succeed whatever the nodes carry; they sit under the current-state and
            // next-target texts respectively.
            curAttr = mTransform.Find("Bg_Ima/CurState_Txt/CurAttr").gameObject;
            nextAttr = mTransform.Find("Bg_Ima/NextTarget_Txt/NextAttr").gameObject;

        }
    }
}
