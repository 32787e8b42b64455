/*
 * Binds the role-info popup's widgets by path: a full-screen mask_btn outside PopArea, and inside
 * PopArea an info_group holding the title, head, VIP, level, name and guild fields plus the close
 * button, with btn_group and close_txt beside it. All lookups happen in the constructor, so the
 * prefab must contain each path or construction throws.
 */
using UnityEngine;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class PopRoleInfoComponent: ComponentBase
    {
        [HideInInspector]public HotUpdate.UIExtern.S3Button mask_btn;
        [HideInInspector]public HotUpdate.UIExtern.S3Button close_btn;
        [HideInInspector]public UnityEngine.UI.Image titleIcon;
        [HideInInspector]public UnityEngine.UI.Image line_img;
        [HideInInspector]public UnityEngine.UI.Image level_bg_img;
        [HideInInspector]public UnityEngine.UI.Image head_frame_img;
        [HideInInspector]public UnityEngine.UI.Image vip_icon_img;
        [HideInInspector]public UnityEngine.UI.Image icon_img;
        [HideInInspector]public UnityEngine.UI.Image btn_group;
        [HideInInspector]public UnityEngine.UI.Image head_icon_img;
        [HideInInspector]public UnityEngine.UI.Text titleTxt;
        [HideInInspector]public UnityEngine.UI.Text vip_txt;
        [HideInInspector]public UnityEngine.UI.Text level_txt;
        [HideInInspector]public UnityEngine.UI.Text name_txt;
        [HideInInspector]public UnityEngine.UI.Text guild_name_txt;
        [HideInInspector]public UnityEngine.UI.Text close_txt;
        [HideInInspector]public GameObject info_group;
        [HideInInspector]public GameObject popArea;
        
        public PopRoleInfoComponent(Transform transform): base(transform)
        {
            // Paths are relative to mTransform from ComponentBase; GetComponent yields null, not
            // an exception, if a node lacks the requested type.
            mask_btn = mTransform.Find("mask_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            close_btn = mTransform.Find("PopArea/info_group/close_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            titleIcon = mTransform.Find("PopArea/info_group/titleIcon").GetComponent<UnityEngine.UI.Image>();
            line_img = mTransform.Find("PopArea/info_group/line_img").GetComponent<UnityEngine.UI.Image>();
            level_bg_img = mTransform.Find("PopArea/info_group/level_bg_img").GetComponent<UnityEngine.UI.Image>();
            head_frame_img = mTransform.Find("PopArea/info_group/head_frame_img").GetComponent<UnityEngine.UI.Image>();
            vip_icon_img = mTransform.Find("PopArea/info_group/vip_icon_img").GetComponent<UnityEngine.UI.Image>();
            // icon_img lives under close_btn, not directly under info_group, so moving the close
            // button moves this image too.
            icon_img = mTransform.Find("PopArea/info_group/close_btn/icon_img").GetComponent<UnityEngine.UI.Image>();
            // btn_group is fetched as an Image, so that node needs an Image component or the field
            // stays null.
            btn_group = mTransform.Find("PopArea/btn_group").GetComponent<UnityEngine.UI.Image>();
            head_icon_img = mTransform.Find("PopArea/info_group/head_icon_img").GetComponent<UnityEngine.UI.Image>();
            // titleTxt sits under titleIcon, so hiding the icon also hides the text.
            titleTxt = mTransform.Find("PopArea/info_group/titleIcon/titleTxt").GetComponent<UnityEngine.UI.Text>();
            vip_txt = mTransform.Find("PopArea/info_group/vip_txt").GetComponent<UnityEngine.UI.Text>();
            level_txt = mTransform.Find("PopArea/info_group/level_txt").GetComponent<UnityEngine.UI.Text>();
            name_txt = mTransform.Find("PopArea/info_group/name_txt").GetComponent<UnityEngine.UI.Text>();
            guild_name_txt = mTransform.Find("PopArea/info_group/guild_name_txt").GetComponent<UnityEngine.UI.Text>();
            // close_txt is a direct child of PopArea, outside info_group.
            close_txt = mTransform.Find("PopArea/close_txt").GetComponent<UnityEngine.UI.Text>();
            info_group = mTransform.Find("PopArea/info_group").gameObject;
            popArea = mTransform.Find("PopArea").gameObject;
        }
    }
}
