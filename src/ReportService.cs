/*
 * Buffers report records in arrival order for later retrieval, and keeps aquarium reports in a
 * second queue as well.
 */
using System.Collections.Generic;

public class ReportService : IReportService
{
    private Queue<ReportData> reportQueue = new Queue<ReportData>();
    private Queue<ReportData> aquariumReportQueue = new Queue<ReportData>(); //同一操作流程专用queue


    public void AddReport(ReportData reportData)
    {
        // An aquarium report is enqueued in both queues, so the same object can be read once from
        // each getter.
        if (reportData.type == ReportDataType.Aquarium)
        {
            aquariumReportQueue.Enqueue(reportData);
        }
        reportQueue.Enqueue(reportData);
    }

    public ReportData GetReportData()
    {
        // Returns null rather than throwing when the queue is empty.
        if (reportQueue.Count > 0)
        {
            return reportQueue.Dequeue();
        }
        else
        {
            return null;
        }
    }

    public ReportData GetAquariumReportData() // 进入水族馆关卡后调用一次，内容是前一关的流程 用于同一操作流程
    {
        if (aquariumReportQueue.Count > 0)
        {
            return aquariumReportQueue.Dequeue();
        }
        else
        {
            return null;
        }
    }
}
