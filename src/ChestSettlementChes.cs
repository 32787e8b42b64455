/*
 * Closes the club chest settlement panel when the continue button, cached in Awake from a fixed
 * child path, is clicked.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class ChestSettlementChes : MonoBehaviour
{
    private Button btn_continue;

    void Awake()
    {
        btn_continue = transform.Find("btn_continue/btn_green").GetComponent<Button>();
    }

    void Start()
    {
        btn_continue.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.ClubChestSettlementPanel);
        });
    }
}
