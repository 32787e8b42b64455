/*
 * Text chat row: sets the sender id, writes message into text_content, then runs base Init.
 */
using System;
using TMPro;

/// <summary>
/// 左侧显示文字
/// </summary>
public class DialogueLeft:DialogueBase
{
    public TMP_Text text_content;

    public void Init(string message, string userID, DateTime timeSpan , bool isSame)
    {
        playFabId = userID;

        text_content.text = message;

        Init(timeSpan,isSame);
    }
}
