/*
 * Emoji chat row: sets the sender id, loads the sprite named by message through IUIService, then
 * runs the base Init.
 */
using System;
using asap.core;
using cfg;
using GameCore;
using UnityEngine.UI;
using UnityEngine;

public class DialogueEmoji : DialogueBase
{
    public Image emoji;
    public void Init(string message, string userID, DateTime timeSpan , bool isSame)
    {
        playFabId = userID;

        GContext.container.Resolve<IUIService>().SetImageSprite(emoji, message, "");

        Init(timeSpan, isSame);
    }
}
