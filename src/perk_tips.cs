/*
 * In Awake, perk_tips finds its scroll view content and hides the title and perk objects under it,
 * leaving them inactive. Start has no body.
 */
using cfg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using asap.core;

public class perk_tips : MonoBehaviour
{
    private Transform content;
    private GameObject title;
    private GameObject perk;
    private void Awake()
    {
        content = transform.Find("ScrollView/Viewport/Content");
        title = transform.Find("ScrollView/Viewport/Content/title").gameObject;
        perk = transform.Find("ScrollView/Viewport/Content/perk").gameObject;
        title.SetActive(false);
        perk.SetActive(false);
    }

    private void Start()
    {
    }
}
