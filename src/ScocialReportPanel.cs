/*
 * Reuses ReportPopupPanel for club reports. Awake binds the inherited fields to this prefab's
 * children and the club service, and hides the row template.
 */
using asap.core;
using game;
using GameCore;
using UnityEngine;

public class ScocialReportPanel : ReportPopupPanel
{

    private void Awake()
    {
        clubService = GContext.container.Resolve<ClubService>();
        text_empty = transform.Find("empty").gameObject;
        panelScroll = transform.Find("rank/ScrollView").gameObject;
        eventReportPopupItem = transform.Find("rank/ScrollView/Viewport/Content/Item").gameObject;
        Content = (transform.Find("rank/ScrollView/Viewport/Content"));
        // The row template is hidden so only rows built from it show up in Content.
        eventReportPopupItem.SetActive(false);
    }


}
