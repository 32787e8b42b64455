/*
 * Closes the aquarium info popup: the close button, found as child "btn_close" in Awake, destroys
 * this UI type when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class AquariumInfoPopupPanel : MonoBehaviour
{
    private Button btnClose;

    private void Awake()
    {
        btnClose = transform.Find("btn_close").GetComponent<Button>();
    }

    private void Start()
    {
        btnClose.onClick.AddListener(() => { GameCore.UIManager.Instance.DestroyUI(UITypes.AquariumInfoPopupPanel); });
    }
}
