/*
 * Shows a component image with per-grade progress effects and timed one-shot effects. Init stores
 * the event context that SetComponent uses to resolve sprites, so Init must come before
 * SetComponent or UpgradeComponent. SetComponent turns on only the FxProgress entry at targetGrade
 * and skips null entries, so a grade outside the array leaves all of them off.
 */
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EventPartnerComponent : MonoBehaviour 
{
    public Image ComponentImage;
    public GameObject FxLvlUp; // 升级时播放
    public GameObject FxAddScore; // 角色进度增加时播放
    public GameObject[] FxProgress;
    private EventPartnerAct.Context _context;

    [Tooltip("加分特效播放时长，一般默认为2")]
    [SerializeField]
    private float galvatecAddScoreFxDuration = 2f;
    [Tooltip("升级特效播放时长，一般默认为2")]
    [SerializeField]
    private float galvatecUpgradeFxDuration = 2f;

    public void Init(EventPartnerAct.Context ctx, int targetGrade, string imgUri) 
    {
        _context = ctx;
        SetComponent(targetGrade, imgUri);
    }

    public void SetComponent(int targetGrade, string imgUri)
    {
        ComponentImage.sprite = _context.GetSprite(imgUri);
        for (int i = 0; i < FxProgress.Length; i++) 
        {
            if (FxProgress[i] != null)
            {
                FxProgress[i].SetActive(i == targetGrade);
            }
        }
    }

    public async void UpgradeComponent(int targetGrade, string imgUri) 
    {
        // Switching off first restarts the effect if an earlier call is still playing it. The
        // effect is hidden again after the serialized duration in seconds.
        FxLvlUp.SetActive(false);
        FxLvlUp.SetActive(true);
        SetComponent(targetGrade, imgUri);
        await Task.Delay(System.TimeSpan.FromSeconds(galvatecUpgradeFxDuration));
        FxLvlUp.SetActive(false);
    }

    public async void PlayAddScoreFx() 
    {
        FxAddScore.SetActive(false);
        FxAddScore.SetActive(true);
        await Task.Delay(System.TimeSpan.FromSeconds(galvatecAddScoreFxDuration));
        FxAddScore.SetActive(false);
    }
}
