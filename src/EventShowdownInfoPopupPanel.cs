/*
 * Sets up an info popup that lists every multiplier row of the poker number table and shows the
 * reward for the fifth row. Awake caches the child UI elements, creating one label per table row.
 * Start, which runs after Awake, fills those labels, works out the reward, sets localized text
 * naming the current casino token and, when a collecting target exists, sets the extra icon. The
 * close button destroys the panel.
 */
using asap.core;
using cfg;
using GameCore;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventShowdownInfoPopupPanel : MonoBehaviour
{
    private Tables tables;

    Button btn_close;
    List<TMP_Text> text_beilvs;
    TMP_Text text_beilv5;

    Image icon_extra;
    TMP_Text text_num;

    TMP_Text text_info;
    TMP_Text text_tips;

    int allCount;



    private void Awake()
    {
        tables = GContext.container.Resolve<Tables>();

        allCount = tables.TbPokerNumberGamePlay.DataMap.Count;

        text_beilvs = new List<TMP_Text>();

        btn_close = transform.Find("btn_close").GetComponent<Button>();

        // The loop is 1-based because the child names run text_beilv1 to text_beilvN, where N is
        // the row count. Later code reads the list with 0-based indexes.
        for (int i = 1; i <= allCount; i++)
        {
            text_beilvs.Add(transform.Find($"root/info3/target/text_beilv{i}").GetComponent<TMP_Text>());
        }

        text_beilv5 = transform.Find("root/info3/target/selected5/text_beilv5").GetComponent<TMP_Text>();

        icon_extra = transform.Find("root/info3/target/icon_extra").GetComponent<Image>();
        text_num = transform.Find("root/info3/target/text_num").GetComponent<TMP_Text>();

        text_info = transform.Find("root/info1/text_info").GetComponent<TMP_Text>();
        text_tips = transform.Find("root/text_tips").GetComponent<TMP_Text>();
    }

    private void Start()
    {
        FishingEventData fishingEventData = GContext.container.Resolve<FishingEventData>();

        btn_close.onClick.AddListener(OnClickClose);

        SmallGameData smallGameData = GContext.container.Resolve<SmallGameData>();
        int multiple = smallGameData.GetMaxShowdowMag();


        var pokerNumberGamePlayDataList = tables.TbPokerNumberGamePlay.DataList;

        // Label i shows the Mag of row i in DataList order.
        for (int i = 0; i < allCount; i++)
        {
            text_beilvs[i].text = pokerNumberGamePlayDataList[i].Mag.ToString();
        }

        // Index 4 is the fifth row, which matches text_beilv5 under selected5. The table needs at
        // least five rows.
        int curMag = pokerNumberGamePlayDataList[4].Mag;


        // The reward is cast to int before it is multiplied. For example, a reward of 10 with
        // curMag 3 and multiple 2 shows 60.
        text_num.text = ConvertTools.GetNumberString((int)smallGameData.GetRewardData() * curMag * multiple);
        text_beilv5.text = $"x{curMag}";


        var token = tables.TbItem[smallGameData.curCasino.TokenID];
        string tokenName = LocalizationMgr.GetText(token.Name_l10n_key);

        text_info.text = LocalizationMgr.GetFormatTextValue("UI_EventSandDigPanel_4", tokenName);
        text_tips.text = LocalizationMgr.GetFormatTextValue("UI_EventSandDigPanel_7", tokenName);

        // If there is no collecting target, icon_extra keeps the sprite it already has.
        if (fishingEventData.collectingTarget != null)
        {
            var iUIService = GContext.container.Resolve<IUIService>();

            token = tables.TbItem[fishingEventData.collectingTargetInitTokenID];
            iUIService.SetImageSprite(icon_extra, token.Icon);
        }
    }

    private void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.EventShowdownInfoPopupPanel);
    }
}
