/*
 * Shows incoming report events as a timed banner. While enabled, the panel subscribes to
 * ReportData events. Bomb, Heist and Aquarium reports fill the event-report child and stay visible
 * for 4 seconds; then the banner hides and the next queued report is pulled from the report
 * service, repeating until it returns null.
 */
using System;
using asap;
using asap.core;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class ReportPanel : MonoBehaviour
{
    private PhotoReport photoReport;
    private EventReport eventReport;
    private cfg.Tables tables;
    private IReportService reportService;
    /// <summary>
    /// Set in OnEnable and released in OnDisable, so events are only received while the panel is
    /// active.
    /// </summary>
    private IDisposable disposable;

    void Awake()
    {
        reportService = GContext.container.Resolve<IReportService>();
        tables = GContext.container.Resolve<cfg.Tables>();
        // Child names must match exactly, or Find returns null and GetComponent throws.
        photoReport = transform.Find("photo_report")
            .GetComponent<PhotoReport>();
        eventReport = transform.Find("Event_report")
            .GetComponent<EventReport>();
    }

    void OnEnable()
    {
        disposable = GContext.OnEvent<ReportData>()
            .Subscribe(OnReportEvent);
    }

    void OnDisable()
    {
        disposable?.Dispose();
        disposable = null;
    }

    private void OnReportEvent(ReportData reportEvent)
    {
        switch (reportEvent.type)
        {
            case ReportDataType.Bomb:
            case ReportDataType.Heist:
            case ReportDataType.Aquarium:
            {
                PlayEventReport(reportEvent);
                break;
            }
            // Picture, Energy and Club reach a bare break, so they show nothing.
            case ReportDataType.Picture:
            case ReportDataType.Energy:
            case ReportDataType.Club:
                break;
        }
    }

    private async void PlayPhotoReport(ReportData reportEvent)
    {
        var picture = tables.TbPicture.GetOrDefault(reportEvent.id);
        // Unknown picture ids are skipped without showing anything.
        if (picture == null) return;
        photoReport.gameObject.SetActive(true);
        photoReport.SetData(picture, reportEvent.playFabId);
        await Awaiters.Seconds(4);
        if (isEnable)
        {
            photoReport.gameObject.SetActive(false);
            NextReport();
        }
    }

    private async void PlayEventReport(ReportData reportEvent)
    {
        eventReport.gameObject.SetActive(true);
        eventReport.SetData(reportEvent.playFabId, reportEvent.content, reportEvent.type);
        await Awaiters.Seconds(4);
        // After the 4-second await the panel may already be destroyed, so this flag is checked
        // first.
        if (isEnable)
        {
            eventReport.gameObject.SetActive(false);
            NextReport();
        }
    }

    private void NextReport()
    {
        // Unity's overloaded == makes this true once the component is destroyed.
        if (this == null || !this.enabled) return;
        var reportEvent = reportService.GetReportData();
        // A null result ends the chain until the next subscribed event arrives.
        if (reportEvent == null)
        {
            return;
        }

        OnReportEvent(reportEvent);
    }

    private bool isEnable = true;

    private void OnDestroy()
    {
        isEnable = false;
    }
}
