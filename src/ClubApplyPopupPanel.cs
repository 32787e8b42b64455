/*
 * Lists pending club applicants in a popup. Awake finds the buttons, the list content, a template
 * row and the empty label. Start clones one active row per entry in ClubService's applicant list
 * and attaches an ApplyItem to it. It shows the empty label when there are no entries. The mask,
 * close and ignore buttons all close the panel; ignore first sends HandleApply(false, "") only
 * when rows were built.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using TMPro;
using game;

public class ClubApplyPopupPanel : MonoBehaviour
{
    public Button btn_mask;
    public Button btn_close;
    public Button btn_ignore;
    public Transform content;
    public GameObject contentPrefab;
    GameObject emply;
    /// <summary>
    /// Set once at least one applicant row exists, so ignore only sends a request when there was
    /// something to reject.
    /// </summary>
    bool isHas = false;
    void Awake()
    {
        btn_mask = transform.Find("mask").GetComponent<Button>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_ignore = transform.Find("root/btn_ignore/btn_green").GetComponent<Button>();
        content = transform.Find("root/ScrollView/Viewport/Content");
        contentPrefab = transform.Find("root/ScrollView/Viewport/Content/Item").gameObject;
        emply = transform.Find("root/text_emply").gameObject;
    }

    void OnStart()
    {
        var infos = GContext.container.Resolve<ClubService>().clubPlayerInfos;
        if (infos != null && infos.Count > 0)
        {
            var userService = GContext.container.Resolve<IUserService>();
            for (int i = 0; i < infos.Count; i++)
            {
                var item = infos[i];

                // The template sits inside the content, so clones land beside it; each clone is
                // activated explicitly.
                var instantiate = GameObject.Instantiate(contentPrefab, content);
                instantiate.SetActive(true);
                instantiate.AddComponent<ApplyItem>().SetData(item);
            }

            isHas = true;
        }

        // A null list and an empty list both show the empty label.
        emply.SetActive(infos == null || infos.Count == 0);
    }


    public void Start()
    {
        OnStart();
        btn_mask.onClick.AddListener(OnClose);
        btn_close.onClick.AddListener(OnClose);
        btn_ignore.onClick.AddListener(() =>
        {
            if (isHas)
            {
                GContext.container.Resolve<ClubService>().HandleApply(false, "");
            }

            OnClose();
        });
    }

    void OnClose()
    {
        UIManager.Instance.DestroyUI(UITypes.ClubApplyPopupPanel);
    }
}
