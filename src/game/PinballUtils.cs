/*
 * Writes a list of pre-formatted rows to a file, one per line, and then logs the path; a null or
 * empty list only logs a warning.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace game
{
    public static class PinballUtils
    {
        public static void ExportToCSV(List<string> list, string filePath)
        {
            if (list == null || list.Count == 0)
            {
                Debug.LogWarning("没有有效记录，CSV 文件不会生成。");
                return;
            }
            
            // The writer appends rather than overwrites, so repeated exports to one path add up
            // rows, and no header is written.
            using (StreamWriter TW = new StreamWriter(filePath, true))
            {
                foreach (string record in list)
                {
                    TW.WriteLine(record);
                }
            }

            Debug.Log("CSV 文件已保存到: " + filePath);
        }
    }
}
