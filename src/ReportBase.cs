/*
 * Base for report rows. Init stores a player id and fills the name and head from the user
 * service's PlayInfo for it. Awake also subscribes to GetClubPlayInfoEvent for that id, so the row
 * updates when player info is published later, and OnDestroy ends the subscription. Subclasses
 * overriding Awake must call base.Awake before Init.
 */
using asap.core;
using cfg;
using game;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ReportBase : MonoBehaviour
{
	private TMPro.TMP_Text text_name;
	private Head head;

	private IUserService userService;

	private System.IDisposable disposable;

	private string playFabId;

	protected virtual void Awake()
	{
		userService = GContext.container.Resolve<IUserService>();
		// The filter reads playFabId when each event arrives, so after Init changes the id the row
		// follows the new player.
		disposable = GContext.OnEvent<GetClubPlayInfoEvent>().Where(x => x.id == playFabId).Subscribe(SetAvatar);
		// The name text is optional and is null-checked before use; btn_head must exist.
		text_name = transform.Find("info/text_name")?.GetComponent<TMPro.TMP_Text>();
		head = transform.Find("btn_head").GetComponent<Head>();
	}

	public void Init(string playFabId)
	{
		this.playFabId = playFabId;
		PlayInfo data = userService.GetPlayInfo(playFabId);
		SetAvatar(data);
	}

	private void SetAvatar(PlayInfo clubPlayInfo)
	{
		// A null PlayInfo leaves the row unchanged until a matching event arrives.
		if (clubPlayInfo != null)
		{
			if (text_name != null)
			{
				text_name.text = clubPlayInfo.name;
			}
            head.SetData(clubPlayInfo.avatarUrl);
        }
	}

	private void SetAvatar(GetClubPlayInfoEvent getClubPlayInfoEvent)
	{
        if (getClubPlayInfoEvent.id == playFabId)
        {
            if (text_name != null)
            {
                text_name.text = getClubPlayInfoEvent.name;
            }
            head.SetData(getClubPlayInfoEvent.avatarUrl);
        }
    }

	private void OnDestroy()
	{
		disposable?.Dispose();
		disposable = null;
	}
}
