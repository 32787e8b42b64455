using asap.core;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the player's statistics: the statistic's icon and name, and its value so far.
/// </summary>
public class StatisticItem : MonoBehaviour
{
    Image icon;
    TMP_Text text_name;
    TMP_Text text_num;

    void Awake()
    {
        icon = transform.Find("icon").GetComponent<Image>();
        text_name = transform.Find("text_name").GetComponent<TMP_Text>();
        text_num = transform.Find("text_num").GetComponent<TMP_Text>();
    }

    public void Init(cfg.Statistics statistics)
    {
        GContext.container.Resolve<IUIService>().SetImageSprite(icon, statistics.Icon);
        text_name.text = LocalizationMgr.GetText(statistics.Text_l10n_key);
        text_num.text = ConvertTools.GetNumberString(GContext.container.Resolve<AchievementDataManager>().GetAchievementDatas(statistics.ConditionType));
    }
}
