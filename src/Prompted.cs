/*
 * Shows a one-line notice when a club member's status changes. Init splits the message on '_' into
 * an action code, a player id and, for PROMOTE, a role. It picks a localized format string and
 * formats it with the player's name and role. The name comes from the local profile or cached play
 * info; when neither has it, the GetClubPlayInfoEvent subscription formats the text once the info
 * arrives.
 */
using System;
using asap.core;
using TMPro;
using UniRx;
using UnityEngine;
using GameCore;
using game;

/// <summary>
/// 有玩家从俱乐部状态变更时提示
/// </summary>
public class Prompted : MonoBehaviour
{
    public TMP_Text text_prompted;
    private IUserService userService;
    private string playFabId;
    private string roleStr = "";
    IDisposable disposable;
    private string multilingual;
    private void Awake()
    {
        userService = GContext.container.Resolve<IUserService>();
        disposable = GContext.OnEvent<GetClubPlayInfoEvent>()
            .Where(x => x.id == playFabId)
            .Subscribe(SetAvatar);
    }
    public void Init(string message)
    {
        roleStr = "";
       // For example, "PROMOTE_abc_Elder" gives ["PROMOTE","abc","Elder"]. Every message needs at
       // least two parts and PROMOTE needs three, or indexing throws IndexOutOfRangeException.
       string[] strArr = message.Split('_');
        playFabId = strArr[1];
        multilingual = strArr[0];
        switch (multilingual)
        {
            case "IN":
                multilingual = LocalizationMgr.GetText("UI_FishingSocialPanel_23");
                break;
            case "OUT":
                multilingual = LocalizationMgr.GetText("UI_FishingSocialPanel_24");
                break;
            case "SI":
                multilingual = LocalizationMgr.GetText("UI_FishingSocialPanel_26");
                break;
            case "DEMOTE":
                multilingual = LocalizationMgr.GetText("UI_ClubInfoPopupPanel_17");
                break;
            case "PROMOTE":
                // A role other than Owner, Vice or Elder is shown as its raw text.
                roleStr = strArr[2];
                if (strArr[2] == EMemberRole.Owner.ToString())
                {
                    roleStr = LocalizationMgr.GetText("UI_ClubInfoPopupPanel_2");
                }
                else if (strArr[2] == EMemberRole.Vice.ToString())
                {
                    roleStr = LocalizationMgr.GetText("UI_ClubInfoPopupPanel_3");
                }
                else if (strArr[2] == EMemberRole.Elder.ToString())
                {
                    roleStr = LocalizationMgr.GetText("UI_ClubInfoPopupPanel_4");
                }
                multilingual = LocalizationMgr.GetText("UI_ClubInfoPopupPanel_16");
                break;
            default:
                // Unknown codes use a fixed English format with only {0}; string.Format ignores
                // the extra roleStr argument.
                multilingual = "Player {0} ";
                break;
        }

        // multilingual and roleStr are kept in fields so SetAvatar can format the same text again
        // later.
        if (playFabId == userService.UserId)
        {
            this.text_prompted.text = string.Format(multilingual, userService.DisplayName, roleStr);
        }
        else
        {
            var playInfo = userService.GetPlayInfo(playFabId);
            // Without cached play info the text stays as it was until the event for this id
            // arrives.
            if (playInfo != null)
            {
                this.text_prompted.text = string.Format(multilingual, playInfo.name, roleStr);
            }
        }
    }
    private void SetAvatar(GetClubPlayInfoEvent getClubPlayInfoEvent)
    {
        if (getClubPlayInfoEvent.id == playFabId)
        {
            this.text_prompted.text = string.Format(multilingual, getClubPlayInfoEvent.name, roleStr);
        }
    }

    private void OnDestroy()
    {
        // Ends the subscription so a destroyed notice no longer receives events.
        disposable?.Dispose();
        disposable = null;
    }
}
