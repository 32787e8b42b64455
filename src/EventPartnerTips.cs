/*
 * Shows one of three help tips: each Show method activates this object and exactly one of the
 * main, build-button or build panes. The close button only hides the whole object, so the next
 * Show call sets the panes again.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventPartnerTips : MonoBehaviour
{
    [SerializeField] private Button btnClose;
    [SerializeField] private GameObject mainTip;
    [SerializeField] private GameObject buildBtnTip;
    [SerializeField] private GameObject buildTip;

    private void Awake()
    {
        btnClose.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
    }

    public void ShowMainTip()
    {
        gameObject.SetActive(true);
        mainTip.SetActive(true);
        buildBtnTip.SetActive(false);
        buildTip.SetActive(false);
    }

    public void ShowBuildBtnTip()
    {
        gameObject.SetActive(true);
        mainTip.SetActive(false);
        buildBtnTip.SetActive(true);
        buildTip.SetActive(false);
    }

    public void ShowBuildTip()
    {
        gameObject.SetActive(true);
        mainTip.SetActive(false);
        buildBtnTip.SetActive(false);
        buildTip.SetActive(true);
    }
}
