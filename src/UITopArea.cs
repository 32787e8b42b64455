using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The home panel's top bar. It shows the player's gold and counts it up when gold arrives
/// (ResAddEvent 1002); HomePanel sets curGold back before a fly-in so the count-up shows the gain.
/// </summary>
public class UITopArea : MonoBehaviour
{
    public TMP_Text text_gold;
    public ulong curGold;

    private void Awake()
    {
        text_gold = transform.Find("resource/icon_gold/text_num").GetComponent<TMP_Text>();
        GContext.OnEvent<ResAddEvent>().Where(x => x.id == 1002).Subscribe(x =>
        {
            GoldAddAnim();
        }).AddTo(this);
    }

    private void OnEnable()
    {
        curGold = GContext.container.Resolve<PlayerData>().gold;
        text_gold.text = ConvertTools.GetNumberString2(curGold);
    }

    void GoldAddAnim()
    {
        DOTween.Kill("text_gold");
        text_gold.text = ConvertTools.GetNumberString2(curGold);
        var end = GContext.container.Resolve<PlayerData>().gold;
        DOTween.To(() => curGold, x => curGold = x, end, 1.0f).OnUpdate(() =>
        {
            text_gold.text = ConvertTools.GetNumberString2(curGold);
        }).SetId("text_gold");
    }
}
