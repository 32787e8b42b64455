/*
 * Fills six attribute rows from the rod basic stats table and shows their current and maximum
 * values as "+n" text.
 */
using System.Collections.Generic;
using cfg;
using GameCore;
using UnityEngine;


public class attributes_tips : MonoBehaviour
{
    public List<AttributeTips> tips = new List<AttributeTips>();

    int[] curValueList;
    int[] maxList;
    /// <summary>
    /// Appends the rows attribute1 to attribute6, so a second call adds six more while indexes 0 to
    /// 5 keep the first ones. Stats rows map to rows by index, so the table can have at most six
    /// rows.
    /// </summary>
    public void Init()
    {
        for (int i = 1; i <=  6; i++)
        {
            tips.Add(this.transform.Find(string.Format("GameObject/attribute{0}",i)).GetComponent<AttributeTips>());
        }

        List<RodBasicStats> stats =
            asap.core.GContext.container.Resolve<Tables>().TbRodBasicStats.DataList;
        var _uIService = asap.core.GContext.container.Resolve<IUIService>();
        for (int i = 0; i < stats.Count; i++)
        {
            _uIService.SetImageSprite(tips[i].icon, stats[i].Icon,BasePanel.PanelName);
            tips[i].text_name.text = LocalizationMgr.GetText(stats[i].Title_l10n_key);
            tips[i].text_info.text = LocalizationMgr.GetText(stats[i].Desc_l10n_key);
        }

    }
    
    /// <summary>
    /// Needs at least six values; 12 is shown as +12.
    /// </summary>
    public void SetData(int[] _curValueList)
    {
        curValueList = _curValueList;
        for (int i = 0; i < 6; i++)
        {
            tips[i].curValue.text = string.Format("+{0}",curValueList[i]);
        }
    }
    public void SetMaxData(int[] _maxList)
    {
        maxList = _maxList;
        for (int i = 0; i < 6; i++)
        {
            tips[i].max.text = string.Format("+{0}",maxList[i]);
        }
    }
}
