/*
 * Destroys the club chest settlement panel when its background mask button, cached in Awake, is
 * clicked.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class ClubChestSettlementPanel : MonoBehaviour
{
    private Button btn_mask;
    
    void Awake()
    {
        btn_mask = transform.Find("btn_mask").GetComponent<Button>();
    }

    void Start()
    {
        btn_mask.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.ClubChestSettlementPanel);
        });
    }
}
