/*
 * Binds the settings panel's widgets to public fields. Given a root Transform, the constructor
 * looks up each named child, almost all directly under MainArea/scroll_view/Viewport/Content. It
 * stores each one as a button, image, text, GameObject or toggle group. Nothing here reads or
 * changes a setting; the fields are public so code outside the class can show state and attach
 * handlers through them. Every lookup happens once, in the constructor, so the hierarchy must
 * already hold every path when the object is built, and the first missing child stops construction
 * with an exception.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = System.Random;
using Object = System.Object;
using Type = System.Type;
using HotUpdate.UIExtern;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace HotUpdate.Play
{
  /// <summary>
  /// Extends ComponentBase. Every path below is resolved against the inherited mTransform rather
  /// than the constructor's transform parameter directly.
  /// </summary>
  public class SettingBaseComponent : ComponentBase
  {
    /// <summary>
    /// There are three S3Button controls. serration_img is held as a button even though its name
    /// ends in _img, and language_btn is also the parent of up_img and down_img.
    /// </summary>
    [HideInInspector]
    public HotUpdate.UIExtern.S3Button privacy_policy_btn;
    [HideInInspector]
    public HotUpdate.UIExtern.S3Button serration_img;
    [HideInInspector]
    public HotUpdate.UIExtern.S3Button language_btn;
    /// <summary>
    /// The light and gray images come in pairs, one pair for each of the eight toggle rows: music,
    /// sound, voice, save, effect, vibrate, notice and serration. The pairs are not declared in row
    /// order, so find a pair by its prefix.
    /// </summary>
    [HideInInspector]
    public UnityEngine.UI.Image music_gray;
    [HideInInspector]
    public UnityEngine.UI.Image notice_gray;
    /// <summary>
    /// down_img and up_img are children of language_btn, not of Content, so their lookup paths are
    /// one level deeper than the other images.
    /// </summary>
    [HideInInspector]
    public UnityEngine.UI.Image down_img;
    [HideInInspector]
    public UnityEngine.UI.Image save_light;
    [HideInInspector]
    public UnityEngine.UI.Image save_gray;
    [HideInInspector]
    public UnityEngine.UI.Image up_img;
    [HideInInspector]
    public UnityEngine.UI.Image vibrate_light;
    [HideInInspector]
    public UnityEngine.UI.Image vibrate_gray;
    [HideInInspector]
    public UnityEngine.UI.Image effect_light;
    [HideInInspector]
    public UnityEngine.UI.Image effect_gray;
    [HideInInspector]
    public UnityEngine.UI.Image serration_light;
    [HideInInspector]
    public UnityEngine.UI.Image notice_light;
    [HideInInspector]
    public UnityEngine.UI.Image serration_gray;
    [HideInInspector]
    public UnityEngine.UI.Image voice_light;
    [HideInInspector]
    public UnityEngine.UI.Image voice_gray;
    [HideInInspector]
    public UnityEngine.UI.Image sound_light;
    [HideInInspector]
    public UnityEngine.UI.Image sound_gray;
    [HideInInspector]
    public UnityEngine.UI.Image music_light;
    /// <summary>
    /// volume_slider is typed as an Image, not a Slider, so callers reach only Image members
    /// through this field.
    /// </summary>
    [HideInInspector]
    public UnityEngine.UI.Image volume_slider;
    /// <summary>
    /// Each toggle row has a name label, such as music_txt, and a state label, such as
    /// music_toggle_txt. The frame, picture and resolution groups each have a heading (frame_txt,
    /// picture_txt, resolution_txt) plus per-level labels: low and high for frame, and low, middle
    /// and high for picture and resolution.
    /// </summary>
    [HideInInspector]
    public UnityEngine.UI.Text serration_toggle_txt;
    [HideInInspector]
    public UnityEngine.UI.Text low_picture_txt;
    [HideInInspector]
    public UnityEngine.UI.Text middle_picture_txt;
    [HideInInspector]
    public UnityEngine.UI.Text frame_txt;
    [HideInInspector]
    public UnityEngine.UI.Text high_frame_txt;
    [HideInInspector]
    public UnityEngine.UI.Text high_picture_txt;
    [HideInInspector]
    public UnityEngine.UI.Text low_frame_txt;
    [HideInInspector]
    public UnityEngine.UI.Text serration_txt;
    [HideInInspector]
    public UnityEngine.UI.Text language_show_txt;
    [HideInInspector]
    public UnityEngine.UI.Text middle_resolution_txt;
    [HideInInspector]
    public UnityEngine.UI.Text low_resolution_txt;
    [HideInInspector]
    public UnityEngine.UI.Text effect_txt;
    [HideInInspector]
    public UnityEngine.UI.Text high_resolution_txt;
    [HideInInspector]
    public UnityEngine.UI.Text resolution_txt;
    [HideInInspector]
    public UnityEngine.UI.Text render_txt;
    [HideInInspector]
    public UnityEngine.UI.Text voice_toggle_txt;
    [HideInInspector]
    public UnityEngine.UI.Text voice_txt;
    [HideInInspector]
    public UnityEngine.UI.Text sound_toggle_txt;
    [HideInInspector]
    public UnityEngine.UI.Text sound_txt;
    [HideInInspector]
    public UnityEngine.UI.Text music_toggle_txt;
    [HideInInspector]
    public UnityEngine.UI.Text picture_txt;
    [HideInInspector]
    public UnityEngine.UI.Text effect_toggle_txt;
    [HideInInspector]
    public UnityEngine.UI.Text volume_txt;
    [HideInInspector]
    public UnityEngine.UI.Text vibrate_toggle_txt;
    [HideInInspector]
    public UnityEngine.UI.Text other_txt;
    [HideInInspector]
    public UnityEngine.UI.Text save_txt;
    [HideInInspector]
    public UnityEngine.UI.Text save_toggle_txt;
    [HideInInspector]
    public UnityEngine.UI.Text notice_txt;
    [HideInInspector]
    public UnityEngine.UI.Text notice_toggle_txt;
    /// <summary>
    /// privacy_policy_txt lives inside privacy_policy_btn and is the only text field that is not a
    /// direct child of Content.
    /// </summary>
    [HideInInspector]
    public UnityEngine.UI.Text privacy_policy_txt;
    [HideInInspector]
    public UnityEngine.UI.Text language_txt;
    [HideInInspector]
    public UnityEngine.UI.Text music_txt;
    [HideInInspector]
    public UnityEngine.UI.Text vibrate_txt;
    /// <summary>
    /// The eight toggle roots are stored as GameObjects rather than components. Callers get
    /// GameObject members such as SetActive, but any typed toggle component must be fetched
    /// separately.
    /// </summary>
    [HideInInspector]
    public UnityEngine.GameObject music_toggle;
    [HideInInspector]
    public UnityEngine.GameObject sound_toggle;
    [HideInInspector]
    public UnityEngine.GameObject voice_toggle;
    [HideInInspector]
    public UnityEngine.GameObject save_toggle;
    [HideInInspector]
    public UnityEngine.GameObject effect_toggle;
    [HideInInspector]
    public UnityEngine.GameObject vibrate_toggle;
    [HideInInspector]
    public UnityEngine.GameObject notice_toggle;
    [HideInInspector]
    public UnityEngine.GameObject serration_toggle;
    /// <summary>
    /// content is the Content object itself, the common parent of every other widget in this class.
    /// </summary>
    [HideInInspector]
    public UnityEngine.GameObject content;
    /// <summary>
    /// These are the toggle groups for frame, picture and resolution, each a ToggleGroupEX on its
    /// own child of Content, next to the level labels declared above.
    /// </summary>
    [HideInInspector]
    public HotUpdate.UIExtern.ToggleGroupEX frame_toggles;
    [HideInInspector]
    public HotUpdate.UIExtern.ToggleGroupEX picture_toggles;
    [HideInInspector]
    public HotUpdate.UIExtern.ToggleGroupEX resolution_toggles;
    /// <summary>
    /// The base constructor runs before this body, and every lookup below goes through the
    /// inherited mTransform. Assignments run in declaration-independent order, one path per line.
    /// </summary>
    public SettingBaseComponent(Transform transform) : base(transform)
    {
      // Transform.Find with a slash-separated path walks down one named child per segment.
      // Renaming or moving any object in the prefab breaks the matching line, because Find then
      // returns null and the chained GetComponent call throws a NullReferenceException.
      privacy_policy_btn = mTransform.Find("MainArea/scroll_view/Viewport/Content/privacy_policy_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
      serration_img = mTransform.Find("MainArea/scroll_view/Viewport/Content/serration_img").GetComponent<HotUpdate.UIExtern.S3Button>();
      language_btn = mTransform.Find("MainArea/scroll_view/Viewport/Content/language_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
      music_gray = mTransform.Find("MainArea/scroll_view/Viewport/Content/music_gray").GetComponent<UnityEngine.UI.Image>();
      notice_gray = mTransform.Find("MainArea/scroll_view/Viewport/Content/notice_gray").GetComponent<UnityEngine.UI.Image>();
      // This path passes through language_btn, unlike the images around it.
      down_img = mTransform.Find("MainArea/scroll_view/Viewport/Content/language_btn/down_img").GetComponent<UnityEngine.UI.Image>();
      save_light = mTransform.Find("MainArea/scroll_view/Viewport/Content/save_light").GetComponent<UnityEngine.UI.Image>();
      save_gray = mTransform.Find("MainArea/scroll_view/Viewport/Content/save_gray").GetComponent<UnityEngine.UI.Image>();
      up_img = mTransform.Find("MainArea/scroll_view/Viewport/Content/language_btn/up_img").GetComponent<UnityEngine.UI.Image>();
      vibrate_light = mTransform.Find("MainArea/scroll_view/Viewport/Content/vibrate_light").GetComponent<UnityEngine.UI.Image>();
      vibrate_gray = mTransform.Find("MainArea/scroll_view/Viewport/Content/vibrate_gray").GetComponent<UnityEngine.UI.Image>();
      effect_light = mTransform.Find("MainArea/scroll_view/Viewport/Content/effect_light").GetComponent<UnityEngine.UI.Image>();
      effect_gray = mTransform.Find("MainArea/scroll_view/Viewport/Content/effect_gray").GetComponent<UnityEngine.UI.Image>();
      serration_light = mTransform.Find("MainArea/scroll_view/Viewport/Content/serration_light").GetComponent<UnityEngine.UI.Image>();
      notice_light = mTransform.Find("MainArea/scroll_view/Viewport/Content/notice_light").GetComponent<UnityEngine.UI.Image>();
      serration_gray = mTransform.Find("MainArea/scroll_view/Viewport/Content/serration_gray").GetComponent<UnityEngine.UI.Image>();
      voice_light = mTransform.Find("MainArea/scroll_view/Viewport/Content/voice_light").GetComponent<UnityEngine.UI.Image>();
      voice_gray = mTransform.Find("MainArea/scroll_view/Viewport/Content/voice_gray").GetComponent<UnityEngine.UI.Image>();
      sound_light = mTransform.Find("MainArea/scroll_view/Viewport/Content/sound_light").GetComponent<UnityEngine.UI.Image>();
      sound_gray = mTransform.Find("MainArea/scroll_view/Viewport/Content/sound_gray").GetComponent<UnityEngine.UI.Image>();
      music_light = mTransform.Find("MainArea/scroll_view/Viewport/Content/music_light").GetComponent<UnityEngine.UI.Image>();
      // The volume slider is resolved as an Image component on the volume_slider child.
      volume_slider = mTransform.Find("MainArea/scroll_view/Viewport/Content/volume_slider").GetComponent<UnityEngine.UI.Image>();
      serration_toggle_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/serration_toggle_txt").GetComponent<UnityEngine.UI.Text>();
      low_picture_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/low_picture_txt").GetComponent<UnityEngine.UI.Text>();
      middle_picture_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/middle_picture_txt").GetComponent<UnityEngine.UI.Text>();
      frame_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/frame_txt").GetComponent<UnityEngine.UI.Text>();
      high_frame_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/high_frame_txt").GetComponent<UnityEngine.UI.Text>();
      high_picture_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/high_picture_txt").GetComponent<UnityEngine.UI.Text>();
      low_frame_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/low_frame_txt").GetComponent<UnityEngine.UI.Text>();
      serration_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/serration_txt").GetComponent<UnityEngine.UI.Text>();
      language_show_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/language_show_txt").GetComponent<UnityEngine.UI.Text>();
      middle_resolution_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/middle_resolution_txt").GetComponent<UnityEngine.UI.Text>();
      low_resolution_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/low_resolution_txt").GetComponent<UnityEngine.UI.Text>();
      effect_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/effect_txt").GetComponent<UnityEngine.UI.Text>();
      high_resolution_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/high_resolution_txt").GetComponent<UnityEngine.UI.Text>();
      resolution_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/resolution_txt").GetComponent<UnityEngine.UI.Text>();
      render_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/render_txt").GetComponent<UnityEngine.UI.Text>();
      voice_toggle_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/voice_toggle_txt").GetComponent<UnityEngine.UI.Text>();
      voice_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/voice_txt").GetComponent<UnityEngine.UI.Text>();
      sound_toggle_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/sound_toggle_txt").GetComponent<UnityEngine.UI.Text>();
      sound_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/sound_txt").GetComponent<UnityEngine.UI.Text>();
      music_toggle_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/music_toggle_txt").GetComponent<UnityEngine.UI.Text>();
      picture_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/picture_txt").GetComponent<UnityEngine.UI.Text>();
      effect_toggle_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/effect_toggle_txt").GetComponent<UnityEngine.UI.Text>();
      volume_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/volume_txt").GetComponent<UnityEngine.UI.Text>();
      vibrate_toggle_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/vibrate_toggle_txt").GetComponent<UnityEngine.UI.Text>();
      other_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/other_txt").GetComponent<UnityEngine.UI.Text>();
      save_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/save_txt").GetComponent<UnityEngine.UI.Text>();
      save_toggle_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/save_toggle_txt").GetComponent<UnityEngine.UI.Text>();
      notice_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/notice_txt").GetComponent<UnityEngine.UI.Text>();
      notice_toggle_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/notice_toggle_txt").GetComponent<UnityEngine.UI.Text>();
      // The lookup goes through privacy_policy_btn, so moving the label out of the button breaks
      // this line.
      privacy_policy_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/privacy_policy_btn/privacy_policy_txt").GetComponent<UnityEngine.UI.Text>();
      language_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/language_txt").GetComponent<UnityEngine.UI.Text>();
      music_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/music_txt").GetComponent<UnityEngine.UI.Text>();
      vibrate_txt = mTransform.Find("MainArea/scroll_view/Viewport/Content/vibrate_txt").GetComponent<UnityEngine.UI.Text>();
      // gameObject is read straight from the found Transform, so these lines need the child to
      // exist but not any particular component on it.
      music_toggle = mTransform.Find("MainArea/scroll_view/Viewport/Content/music_toggle").gameObject;
      sound_toggle = mTransform.Find("MainArea/scroll_view/Viewport/Content/sound_toggle").gameObject;
      voice_toggle = mTransform.Find("MainArea/scroll_view/Viewport/Content/voice_toggle").gameObject;
      save_toggle = mTransform.Find("MainArea/scroll_view/Viewport/Content/save_toggle").gameObject;
      effect_toggle = mTransform.Find("MainArea/scroll_view/Viewport/Content/effect_toggle").gameObject;
      vibrate_toggle = mTransform.Find("MainArea/scroll_view/Viewport/Content/vibrate_toggle").gameObject;
      notice_toggle = mTransform.Find("MainArea/scroll_view/Viewport/Content/notice_toggle").gameObject;
      serration_toggle = mTransform.Find("MainArea/scroll_view/Viewport/Content/serration_toggle").gameObject;
      // Content is found by the shared prefix path alone, with no child name after it.
      content = mTransform.Find("MainArea/scroll_view/Viewport/Content").gameObject;
      // These three lines need a ToggleGroupEX on the child. If the component is absent,
      // GetComponent yields no usable object, and the problem shows up at first use rather than
      // here.
      frame_toggles = mTransform.Find("MainArea/scroll_view/Viewport/Content/frame_toggles").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
      picture_toggles = mTransform.Find("MainArea/scroll_view/Viewport/Content/picture_toggles").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
      resolution_toggles = mTransform.Find("MainArea/scroll_view/Viewport/Content/resolution_toggles").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
    }
  }
}
