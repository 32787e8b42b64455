/*
 * Offers a survey and shows its reward. The reward item comes from SurveyService.Award, checked
 * against the configured SurveyReward list. The Go button opens SurveyPanel and then closes this
 * popup.
 */
using cfg;
using GameCore;
using game;
using UnityEngine;
using UnityEngine.UI;

public class SurveyPopupPanel : MonoBehaviour
{
    private Button btn_close;
    private Button btn_go;
    private RewardItemNew itemNew;
    private void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_go = transform.Find("root/btn_go/btn_green").GetComponent<Button>();
        itemNew = transform.Find("root/reward").GetComponent<RewardItemNew>();
    }

    void Start()
    {
        btn_close.onClick.AddListener(Close);
        btn_go.onClick.AddListener(OnGo);

        SetReward();
    }

    private void SetReward()
    {
        var SurveyService = asap.core.GContext.GetService<SurveyService>();
        var list = asap.core.GContext.GetService<cfg.Tables>().TbGlobalConfig.SurveyReward;
        var id = SurveyService.Award;
        // An award id that is not in the configured list is logged as an error and replaced by the
        // first listed reward, so a non-empty list always yields an item to show.
        if (!list.Contains(id))
        {
            Debug.LogError("问卷奖励错误： " + id);
            id = list[0];
        }
        var itemData = asap.core.GContext.GetService<PlayerItemData>().GetItemDataOne(id, 0);
        itemNew.SetData(itemData, true, false, false);
    }
    private async void OnGo() 
    {
        // Close runs only after ShowUI finishes, so this popup stays visible while the survey
        // panel loads.
        await UIManager.Instance.ShowUI(UITypes.SurveyPanel);
        Close();
    }

    private void Close()
    {
        UIManager.Instance.DestroyUI(UITypes.SurveyPopupPanel);
    }

}
