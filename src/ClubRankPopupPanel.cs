/*
 * Closes the club rank popup when the close button, found by child path in Awake, is clicked after
 * Start wires it.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using game;

public class ClubRankPopupPanel : MonoBehaviour
{
    private Button btn_close;

    void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
    }

    void Start()
    {
        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.ClubRankPopupPanel);
        });
    }
}
