/*
 * Mirrors every Unity log message into game_log.txt under the persistent data path, starting a
 * fresh file each run. The file is opened and closed for each message, and stack traces are
 * written only for errors and exceptions.
 */
using System.IO;
using UnityEngine;

public class FileLogger :MonoBehaviour
{
    private string logFilePath;
    void Start()
    {
        logFilePath = Application.persistentDataPath + "/game_log.txt";

        // 清空旧日志
        if (File.Exists(logFilePath))
        {
            File.Delete(logFilePath);
        }

        Application.logMessageReceived += HandleLog;
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= HandleLog;
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        using (StreamWriter writer = new StreamWriter(logFilePath, true))
        {
            writer.WriteLine($"[{type}] {logString}");
            if (type == LogType.Error || type == LogType.Exception)
            {
                writer.WriteLine(stackTrace);
            }
        }
    }
}
