/*
 * Opens the club chest settlement panel when the question-mark button, cached in Awake from a
 * fixed child path, is clicked.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class ClubBannerTarget : MonoBehaviour
{
    private Button btn_questionmark;
    
    void Awake()
    {
        btn_questionmark = transform.Find("btn_questionmark").GetComponent<Button>();
    }

    void Start()
    {
        btn_questionmark.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowUI(UITypes.ClubChestSettlementPanel);
        });
    }
}
