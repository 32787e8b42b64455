/*
 * Lists club event reports. SetData takes the newest stored entries, expands packed energy reports
 * into one row each, sorts them newest first and writes them into reused row objects. Every
 * ReportData event triggers a full rebuild, through a subscription made in Start and disposed in
 * OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using game;
using UniRx;
using UnityEngine;

public class ReportPopupPanel : MonoBehaviour
{
    protected GameObject eventReportPopupItem;

    protected Transform Content;

    protected GameObject text_empty;

    protected GameObject panelScroll;

    protected ClubService clubService;

    private IDisposable disposable;
    protected List<EventReportPopupItem> eventReportPopupItems = new List<EventReportPopupItem>();

    private void OnDestroy()
    {
        disposable?.Dispose();
        disposable = null;
    }

    protected virtual void Start()
    {
        disposable = GContext.OnEvent<ReportData>().Subscribe(OnReportEvent);
        SetData();
    }

    public void SetData()
    {
        // The 40-entry cap applies before expansion, so more than 40 rows can result.
        var lst = clubService.eventPopupDatas.OrderByDescending(c => c.createTime).Take(40).ToList();
        var bv = lst == null || lst.Count == 0;
        text_empty.SetActive(bv);
        panelScroll.gameObject.SetActive(!bv);
        if (bv)
            return;

        List<EventPopupData> lst2 = new List<EventPopupData>();
        for (int i = 0; i < lst.Count; i++)
            if ((byte)lst[i].type == (byte)ReportDataType.Normal || lst[i].type == ReportDataType.Heist || lst[i].type == ReportDataType.Aquarium)
            {
                lst2.Add(lst[i]);
            }
            else
            if (lst[i].type == ReportDataType.Energy && lst[i].content.Contains("%"))
            {
                // The packed form is records joined by #, each written as time%playerID, so two
                // records give two rows. A time that fails to parse becomes the current time.
                var sp = lst[i].content.Split("#");
                foreach (var s0 in sp)
                {
                    var sp2 = s0.Split("%");
                    EventPopupData t2 = new EventPopupData();
                    t2.type = ReportDataType.Energy;
                    if (!DateTime.TryParse(sp2[0], out var time))
                        time = DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
                    t2.createTime = time;
                    t2.playerID = sp2[1];
                    lst2.Add(t2);
                }
            }


        // Filtering can empty a non-empty list, so the empty state is checked again.
        bv = lst2.Count == 0;
        text_empty.SetActive(bv);
        panelScroll.gameObject.SetActive(!bv);
        if (bv)
            return;

        lst2.Sort((a, b) => b.createTime.CompareTo(a.createTime));

        for (int i = 0; i < lst2.Count; i++)
        {
            EventReportPopupItem t;
            // Rows are reused by index, and new ones are cloned from the template under Content
            // only when more are needed.
            if (eventReportPopupItems.Count > i)
            {
                t = eventReportPopupItems[i];
            }
            else
            {
                var obj = Instantiate(eventReportPopupItem, Content);
                obj.SetActive(true);
                t = obj.GetComponent<EventReportPopupItem>();
                eventReportPopupItems.Add(t);
            }

            t.SetData(lst2[i]);
        }
    }

    public void OnReportEvent(ReportData reportEvent)
    {
        SetData();
    }
}
