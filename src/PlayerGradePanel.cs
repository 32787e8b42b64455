/*
 * Runs the player grade panel: a header with ID, name, avatar, grade and an optional skyscraper
 * level, plus three tabs (reward, progress, achievement) switched by toggles. Awake caches parts
 * and wires each toggle to show its content root and selected marker. Start subscribes to
 * tab-change, map-select and avatar-change events through the base panel's disposables, then fills
 * the header. The progress tab's red dot is refreshed from PlayerFishData at start and on
 * map-select events, and disabling the panel publishes RestartShowHomeUIEvent.
 */
using System.Collections.Generic;
using asap.core;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using game;
using UniRx;

/// <summary>
/// Request to open the tab at index; valid values are 0 to 2, matching the three toggles.
/// </summary>
public class ChangeTabEvent
{
    public int index;
}

public class PlayerGradePanel : BasePanel
{
    private Button btn_close;
    private TMP_Text text_grade;
    private TMP_Text text_skyscraper;
    private GameObject skyscraper;
    private TMP_Text text_name;
    private TMP_Text text_id;
    private Button btn_edit;
    private Head head;
    private Button btn_benefit;
    /// <summary>
    /// These four lists are parallel: entry i of each belongs to the tab numbered i+1 in the
    /// hierarchy names.
    /// </summary>
    List<Toggle> toggles = new List<Toggle>();
    List<GameObject> selected_tab = new List<GameObject>();
    List<GameObject> root = new List<GameObject>();
    List<GameObject> redpoint = new List<GameObject>();
    private void Awake()
    {
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        text_grade = transform.Find("root/bg_title/text_grade").GetComponent<TMP_Text>();
        skyscraper = transform.Find("root/bg_title/icon_skyscraper").gameObject;
        text_skyscraper = transform.Find("root/bg_title/icon_skyscraper/text_num").GetComponent<TMP_Text>();
        head = transform.Find("root/bg_title/btn_head").GetComponent<Head>();
        text_name = transform.Find("root/bg_title/text_name").GetComponent<TMP_Text>();
        text_id = transform.Find("root/bg_title/text_grade/text_id").GetComponent<TMP_Text>();
        btn_edit = transform.Find("root/bg_title/text_name/btn_edit").GetComponent<Button>();
        btn_benefit = transform.Find("root/bg_title/btn_benefit").GetComponent<Button>();
        
        root.Add(transform.Find("root/root_reward").gameObject);
        root.Add(transform.Find("root/root_progress").gameObject);
        root.Add(transform.Find("root/root_achievement").gameObject);
        for (int i = 0; i < 3; i++)
        {
            redpoint.Add(transform.Find(string.Format("root/tab/redpoint_tab{0}",i+1)).gameObject);
            selected_tab.Add(transform.Find(string.Format("root/tab/selected_tab{0}",i+1)).gameObject);
            toggles.Add(transform.Find(string.Format("root/tab/text_tab{0}", i + 1)).GetComponent<Toggle>());

            Toggle toggle = toggles[i];
            // index copies the loop variable so each listener closure keeps its own tab number.
            int index = i;
            toggle.onValueChanged.AddListener((isOn =>
            {
                selected_tab[index].SetActive(isOn);
                root[index].SetActive(isOn);
            }));
            // Tab 0 starts visible and the others hidden, set directly in case a toggle's isOn
            // already matches and no change event fires.
            root[i].SetActive(i==0);
            selected_tab[i].SetActive(i==0);
            toggle.isOn = i == 0;
        }

        
    }

    /// <summary>
    /// Only switches the chosen toggle on; its listener then shows that tab's root and marker. An
    /// index outside 0..2 throws.
    /// </summary>
    private void ShowTab(int index)
    {
        toggles[index].isOn = true;
    }

    protected override void Start()
    {
        GContext.OnEvent<GetCurSelectMapEvent>().Subscribe(GetCurSelectMap).AddTo(disposables);
        GContext.OnEvent<ChangeTabEvent>().Subscribe(e =>
        {
            ShowTab(e.index);
        }).AddTo(disposables);
        oldPanelName = PanelName;
        base.Start();
        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.PlayerGradePanel);
        });
        btn_edit.onClick.AddListener(() =>
        {
            UIManager.Instance.GetUIAsync(UITypes.PlayerHeadPopupPanel);

        });
        
        btn_benefit.onClick.AddListener(() =>
        {
            UIManager.Instance.GetUIAsync(UITypes.PlayerGradeBenefitPopupPanel);
        });

        text_id.text =  "ID: "+GContext.container.Resolve<IUserService>().CustomId;
        text_name.text = GContext.container.Resolve<IUserService>().DisplayName;
        head.SetData(GContext.container.Resolve<IUserService>().AvatarUrl);
        text_grade.text = GContext.container.Resolve<PlayerData>().lv.ToString();
        GContext.OnEvent<ChangeAvatarEvent>().Subscribe(OnChangeAvatar).AddTo(disposables);
        
        // redpoint[1] is the progress tab's dot, lit when PTSRed reports true.
        redpoint[1].SetActive(GContext.container.Resolve<PlayerFishData>().PTSRed());
        
        string fbl = GContext.container.Resolve<PlayerData>().InfiniteBuildingLevel;
        // The skyscraper badge stays hidden while InfiniteBuildingLevel is the string "0".
        skyscraper.gameObject.SetActive(fbl!="0");
        text_skyscraper.text = fbl;
    }
    
    private void GetCurSelectMap(GetCurSelectMapEvent getCurSelectMapEvent)
    {
        // Events with type 0 leave the dot alone; any other type recomputes it.
        if (getCurSelectMapEvent.type != 0)
        {
            redpoint[1].SetActive(GContext.container.Resolve<PlayerFishData>().PTSRed());
        }
    }
    
    private void OnChangeAvatar(ChangeAvatarEvent data)
    {
        head.SetData(GContext.container.Resolve<IUserService>().AvatarUrl);
        text_name.text = GContext.container.Resolve<IUserService>().DisplayName;
    }
    private void OnDisable()
    {
        // Fires on every disable, not just on destruction.
        GContext.Publish(new RestartShowHomeUIEvent());
    }
}
