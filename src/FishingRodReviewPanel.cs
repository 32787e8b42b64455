/*
 * Shows a 3D rod skin preview drawn into a RawImage from a render texture. Show receives the skin
 * and rod rows, the avatar to move aside and the transform to spin, then fills the name,
 * description and three stat lines and picks a top mask by quality. Start wires the close button
 * and the drag callbacks. A looping DOTween turn spins the rotate target until a drag begins,
 * dragging turns it by hand, and the loop restarts when the drag ends. OnDisable slides the avatar
 * back to its local origin.
 */
using System;
using DG.Tweening;
using cfg;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using asap.core;
using GameCore;
using TMPro;

public class FishingRodReviewPanel : MonoBehaviour
{
    private Button btn_close;
    private TMP_Text text_special_peaks;
    private TMP_Text text_name;
    private UIDrag uiDrag;
    private RawImage rawImageRod;
    private Transform _rotateTarget;
    private Transform _avatar;
    private TMP_Text text_info1;
    private TMP_Text text_info2;
    private TMP_Text text_info3;
    private GameObject loading;
    private Image mask_top;
    /// <summary>
    /// Indexed by Quality - 1, so qualities 1 and 2 both get the blue mask, and only qualities 1 to
    /// 4 fall inside the array.
    /// </summary>
    private string[] sp_rod_top_mask = { "sp_rod_top_mask_blue", "sp_rod_top_mask_blue", "sp_rod_top_mask_purple", "sp_rod_top_mask_yellow" };

    private void Awake()
    {
        uiDrag = transform.Find("root/UIDrag").GetComponent<UIDrag>();
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        text_special_peaks = transform.Find("root/bg_info/text_special_peaks").GetComponent<TMP_Text>();
        text_name = transform.Find("root/bg_info/text_special_peaks/text_title").GetComponent<TMP_Text>();
        rawImageRod = transform.Find("RawImageRod").GetComponent<RawImage>();
        text_info1 = transform.Find("root/extra_info/text_info1").GetComponent<TMP_Text>();
        text_info2 = transform.Find("root/extra_info/text_info2").GetComponent<TMP_Text>();
        text_info3 = transform.Find("root/extra_info/text_info3").GetComponent<TMP_Text>();
        mask_top = transform.Find("root/mask_top").GetComponent<Image>();
        loading = transform.Find("root/loading").gameObject;
    }

    void Start()
    {
        btn_close.onClick.AddListener(() => { 
            UIManager.Instance.HideUI(UITypes.FishingRodReviewPanel); });

        uiDrag.OnBeginDragCall = OnBeginDragCall;
        uiDrag.OnDragCall = OnDragRod;
        uiDrag.OnEndDragCall = StartDoRotate;
        // StartDoRotate returns at once until Show has set _rotateTarget. The automatic spin
        // therefore begins here only if Show ran before Start; otherwise it first begins when a
        // drag ends.
        StartDoRotate();
    }


    public void Show(RodSkinData fishRodSkinData, RodData rodData, Transform avatar, Transform rotateTarget, RenderTexture rt, bool isShow)
    {
        // Moves the avatar aside over half a second; OnDisable tweens it back to Vector3.zero.
        avatar.DOLocalMove(new Vector3(0.7f, -0.5f, -2.5f), 0.5f);
        rawImageRod.texture = rt;
        loading.SetActive(isShow);
        _rotateTarget = rotateTarget;
        _avatar = avatar;
        text_name.text = LocalizationMgr.GetText(fishRodSkinData.Name_l10n_key);
        text_special_peaks.text = LocalizationMgr.GetText(fishRodSkinData.Desc_l10n_key);
        text_info1.text = LocalizationMgr.GetText("RodConstStats_Length") + ": " +rodData.Length.ToString("F1");
        text_info2.text = LocalizationMgr.GetText("RodConstStats_Power") + ": " + rodData.Power;
        text_info3.text = LocalizationMgr.GetText("RodConstStats_Action") + ": " + rodData.Action;
        GContext.container.Resolve<IUIService>().SetImageSprite(mask_top, sp_rod_top_mask[rodData.Quality - 1], BasePanel.PanelName);
    }

    public void SetLoading(bool isShow)
    {
        loading.SetActive(isShow);
    }

    private void StartDoRotate()
    {
        if (_rotateTarget is null) return;

        // With LocalAxisAdd the vector counts as a relative amount, so only the full turn is
        // added to the current angles.
        Vector3 v3 = new Vector3(0, 360, 0);
        // Killing first means repeated calls, one per drag end, replace the loop instead of
        // stacking a second spin on top of it.
        _rotateTarget.DOKill();
        _rotateTarget.DOLocalRotate(v3, 10f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
    }
    
    private void OnDragRod(PointerEventData eventData)
    {
        // One degree per pixel of horizontal pointer movement, about the target's local up axis,
        // with the sign inverted.
        _rotateTarget?.Rotate(Vector3.up, -eventData.delta.x);
    }

    private void OnBeginDragCall()
    {
        if (_rotateTarget != null)
        {
            // Stops the automatic spin so it does not fight the hand rotation; StartDoRotate picks
            // it up again from the angle the drag left.
            _rotateTarget.DOKill();
        }
    }
    
    private void OnDisable()
    {
        // Kills any avatar tween still running, such as the move from Show, so the return move to
        // zero is the only one left.
        _avatar.transform.DOKill();
        _avatar.DOLocalMove(Vector3.zero, 0.5f);
    }
}
