/*
 * Shows a skill charge on a fish icon. While enabled, it listens for UISkillShow events and fills
 * icon_bar over the charge time. It then lights the skill effects for the execute time, with the
 * escape and boss-glow effects only for type 2. Each event first resets everything through Init,
 * stopping any running charge, so a newer event always replaces an older one; an event with
 * isStart false only clears.
 */
using asap.core;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class FishingPanelIconFish : MonoBehaviour
{
    public Image icon;
    public Image icon_bar;
    public GameObject fx_sp;
    public GameObject fx_escape;
    public GameObject fx_fishingpanel_fishboss_glowdown;
    private System.IDisposable icon_bar_disposable;

    void OnEnable()
    {
        fx_sp.SetActive(false);
        fx_escape.SetActive(false);
        fx_fishingpanel_fishboss_glowdown.SetActive(false);
        Init();
        icon_bar_disposable = GContext.OnEvent<UISkillShow>().Subscribe(OnUISkillShow);
    }

    void Init()
    {
        StopAllCoroutines();
        fx_fishingpanel_fishboss_glowdown.SetActive(false);
        fx_sp.SetActive(false);
        fx_escape.SetActive(false);
        icon_bar.DOKill();
        icon_bar.fillAmount = 0;
    }

    private void OnUISkillShow(UISkillShow uISkillShow)
    {
        Init();
        if (uISkillShow.isStart)
        {
            StartCoroutine(StartSkill(uISkillShow.chargingTime, uISkillShow.executeTime, uISkillShow.type));
        }
    }

    System.Collections.IEnumerator StartSkill(float time, float executeTime, int type)
    {
        icon_bar.DOFillAmount(1, time);
        yield return new WaitForSeconds(time);
        icon_bar.DOKill();
        icon_bar.fillAmount = 1;
        fx_sp.SetActive(true);
        fx_escape.SetActive(type == 2);
        fx_fishingpanel_fishboss_glowdown.SetActive(type == 2);
        // An execute time at or below 0.001 leaves the full bar and the effects on until the next
        // event or disable.
        if (executeTime > 0.001f)
        {
            yield return new WaitForSeconds(executeTime);
            icon_bar.fillAmount = 0;
            fx_sp.SetActive(false);
            fx_escape.SetActive(false);
            fx_fishingpanel_fishboss_glowdown.SetActive(false);
        }
    }

    void OnDisable()
    {
        fx_sp.SetActive(false);
        fx_escape.SetActive(false);
        icon_bar.DOKill();
        icon_bar.fillAmount = 0;
        // Pairs with the subscribe in OnEnable, so each enabled period holds exactly one
        // subscription.
        icon_bar_disposable?.Dispose();
        icon_bar_disposable = null;
    }
}
