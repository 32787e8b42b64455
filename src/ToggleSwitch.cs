/*
 * Makes child ToggleWithNum toggles behave as exclusive tabs, each paired with one of four
 * selected-tab images found by name. Each ToggleWithNum reports an index taken from its sibling
 * position. ToggleSwitch forwards that index to ChannalToggleChange, scales in that tab's image,
 * and turns the other toggles off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
public class ToggleSwitch : MonoBehaviour
{
    public List<ToggleWithNum> ToggleGroup = new List<ToggleWithNum>();
    public List<Transform> ToggleIamges = new List<Transform>();
    public UnityAction<int> ChannalToggleChange;
    void Awake()
    {
        var components = GetComponentsInChildren<ToggleWithNum>();
        for (var i = 0; i < components.Length; i++)
        {
            ToggleGroup.Add(components[i]);
            var temp = components[i];
            temp.ChannalToggleChange += OnChangeToggle;
        }
        // The image order must match toggle indices; more than four toggles would index past
        // ToggleIamges in SetState and OnChangeToggle.
        ToggleIamges.Add(transform.Find("tab_selected_1"));
        ToggleIamges.Add(transform.Find("tab_selected_2"));
        ToggleIamges.Add(transform.Find("tab_selected_3"));
        ToggleIamges.Add(transform.Find("tab_selected_4"));
    }
    public void HideFromIndex(int index)
    {
        // -1 shows every toggle. Otherwise only positions below index stay visible: index 2 keeps
        // toggles 0 and 1.
        if(index == -1)
        {
            foreach(var toggle in ToggleGroup)
            {
                toggle.gameObject.SetActive(true);
            }
            return;
        }
        for (var i = 0; i < ToggleGroup.Count; i++)
        {
            ToggleGroup[i].gameObject.SetActive(i < index);
        }
    }
    public void SetState(int num)
    {
        for(var i = 0;i < ToggleGroup.Count;i++)
        {
            if(i == num)
            {
                ToggleIamges[i].gameObject.SetActive(true);
            }
            else
            {
                ToggleIamges[i].gameObject.SetActive(false);
                // Unselected toggles are turned off without firing onValueChanged; the selected
                // toggle's own isOn is left as it is.
                ToggleGroup[i].Toggle.SetIsOnWithoutNotify(false);
            }
        }
    }
    public void OnChangeToggle(bool isOn,int num)
    {
        ChannalToggleChange?.Invoke(num);
        for(var i = 0;i < ToggleGroup.Count;i++)
        {
            if(i == num)
            {
                ToggleIamges[num].gameObject.SetActive(isOn);
                ToggleIamges[num].localScale = Vector3.zero;
                ToggleIamges[num].DOKill();
                ToggleIamges[num].DOScale(1, 0.1f);
            }
            else
            {
                // Setting isOn false on the other toggles fires their handlers, which return early
                // unless InvokeWhenClose is set, so this does not recurse.
                ToggleIamges[i].gameObject.SetActive(!isOn);
                ToggleGroup[i].Toggle.isOn = !isOn;
            }
        }
    }
}
public class ToggleWithNum : MonoBehaviour
{
    public int num;
    public bool InvokeWhenClose = false;
    [SerializeField] private int offset = 1;
    public Toggle Toggle;
    public UnityAction<bool, int> ChannalToggleChange;
    void Awake()
    {
        // The first sibling is not counted, so the toggle at sibling position 1 gets num 0.
        num = transform.GetSiblingIndex() - 1;
        Toggle = GetComponent<Toggle>();
        Toggle.onValueChanged.AddListener(OnToggleChange);
    }
    public void OnToggleChange(bool isOn)
    {
        // Off transitions are dropped unless InvokeWhenClose is set, so normally only the newly
        // selected toggle reports.
        if (!InvokeWhenClose && !isOn)
            return;
        ChannalToggleChange?.Invoke(isOn, num);
    }
}
