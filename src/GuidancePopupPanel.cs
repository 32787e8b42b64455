/*
 * Shows a tutorial popup that turns on one child node, chosen by GuideDataCenter.popupPanelNode,
 * and announces itself by publishing a HideUI flag. The player can only continue after a safety
 * delay. The station_damage node adds a Next stage before Confirm, while other nodes log an
 * analytics event first. Confirm plays the closing animation, advances the guide and destroys the
 * panel.
 */
using System;
using System.Collections;
using asap.core;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 隐藏引导界面
/// </summary>
public class HideUI
{
    public bool hide;
}

public class GuidancePopupPanel:MonoBehaviour
{
    private Transform node;
    private Button btn_mask;
    private Button btn_next;
    private Button btn_confirm;
    private IDisposable disposable;
    /// <summary>
    /// Seconds each button stays hidden after its stage begins.
    /// </summary>
    public float safeTime = 2;

    /// <summary>
    /// Gate flags: clicks are ignored until the matching coroutine has waited safeTime.
    /// </summary>
    private bool isConfirm;
    private bool isNext;

    private Animation station_damage;
    private TMP_Text text_tips;

    private string popupPanelNode;
    private HideUI hideUI;

    private Animation _ani;
    private void Awake()
    {
        _ani = GetComponent<Animation>();
        station_damage = transform.Find("root/station_damage").GetComponent<Animation>();
        text_tips = transform.Find("root/station_damage/text_tips").GetComponent<TMP_Text>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
        btn_confirm =transform.Find("root/btn_confirm/btn_green").GetComponent<Button>();
        btn_confirm.onClick.AddListener(Confirm);
        btn_confirm.gameObject.SetActive(false);
        btn_next =transform.Find("root/btn_next/btn_green").GetComponent<Button>();
        btn_next.gameObject.SetActive(false);
        btn_next.onClick.AddListener(Next);
        hideUI = new HideUI();
        hideUI.hide = true;
    }

    private void OnEnable()
    {
        // The same HideUI instance is reused; its flag is set to true in Awake and here, and to
        // false in OnDisable.
        hideUI.hide = true;
        GContext.Publish(hideUI);
        popupPanelNode = GContext.container.Resolve<GuideDataCenter>().popupPanelNode;
        if (popupPanelNode != null)
        {
            // The node is found under root and shown; OnDisable hides it again.
            node = transform.Find("root/"+popupPanelNode);
            if (node!=null)
            {
                node.gameObject.SetActive(true);
            }
        }
        disposable =GContext.OnEvent<IsShowGuidance>().Subscribe(IsShowGuidance);
        // station_damage first offers Next; other popups go straight to the Confirm countdown.
        if (popupPanelNode=="station_damage")
        {
            text_tips.text = LocalizationMgr.GetText("UI_GuidancePopupPanel_2");//电站爆出大量损坏部件页面中
            StartCoroutine(CanDamageNext());
        }
        else
        {
            //###新手引导弹窗界面id、参与钓鱼鱼钩数量，数据
            using (var gevent=GEvent.GameEvent("guide_popup", false))
            {
                gevent.AddContent("guide_popup_type", popupPanelNode)
                    .AddContent("fish_count", GContext.container.Resolve<PlayerFishData>().GetAnglingCount());
            }
            StartCoroutine(CanNext());
        }
    }
   
    private IEnumerator CanNext()
    {
        isConfirm = false;
        yield return new WaitForSeconds(safeTime);
        isConfirm = true;
        btn_confirm.gameObject.SetActive(true);
    }

    private IEnumerator CanDamageNext()
    {
        isNext = false;
        yield return new WaitForSeconds(safeTime);
        isNext = true;
        btn_next.gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        hideUI.hide = false;
        GContext.Publish(hideUI);
        
        if (node!=null)
        {
            node.gameObject.SetActive(false);
        }
        // Releases the IsShowGuidance subscription made in OnEnable.
        disposable?.Dispose();
    }

    private void Next()
    {
        Debug.Log("Confirm isNext:"+isNext);
        // Next hides itself and restarts the Confirm countdown, so station_damage takes two
        // safeTime waits: Next after 2 s, then Confirm 2 s after pressing Next.
        if (isNext)
        {
            btn_next.gameObject.SetActive(false);
            StartCoroutine(CanNext());
            if (popupPanelNode == "station_damage")
            {
                text_tips.text = LocalizationMgr.GetText("UI_GuidancePopupPanel_5");
                station_damage.Play("fail_DamageIncrease");//维修失败，部件损坏大量增加
            }
        }
    }
    
    private async void Confirm()
    {
        Debug.Log("Confirm :"+isConfirm);
        if (isConfirm)
        {
            btn_confirm.gameObject.SetActive(false);
            _ani.Play("GuidancePopup_disappear");
            // Waits 0.25 s for the disappear animation before advancing the guide and destroying
            // the panel.
            await Awaiters.Seconds(0.25f);
            GContext.container.Resolve<GuideDataCenter>().AddIndex();
            UIManager.Instance.DestroyUI(UITypes.GuidancePopupPanel, 0);
        }
    }

    private void IsShowGuidance(IsShowGuidance data)
    {
        // Only marks guidance as showing; unlike GuidancePanel it adds no step details.
        data.isShow = true;
    }
    
}
