/*
 * Popup that pages through airdrop bet details one at a time. It starts on the page that matches
 * the player's current magnification. Awake prepares the shared AirdropBetPanel, collects one
 * "Select" marker per tab under root/Sliding, and picks the starting index. The left and right
 * buttons move that index with wrap-around, and each move calls Show, which keeps the visible
 * details page and the highlighted tab in step. Closing by button or mask destroys the popup
 * through the UI manager.
 */
using System.Collections.Generic;
using asap.core;
using cfg;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class AirdropBetInfoPopupPanel : MonoBehaviour
{
    private Button _btnClose;
    private Button btnMask;
    private AirdropBetPanel airdropBetPanel;
    private List<GameObject> selects;

    private int indexCurrent;
    private int allCount;
    /// <summary>
    /// Table row index of the first energy level that grants airdrops; stays 6 when no row has
    /// AirDrop above zero.
    /// </summary>
    private int ShowAirDropIndex = 6;

    private Button btn_right;
    private Button btn_left;

    void Awake()
    {
        _btnClose = transform.Find("btn_close").GetComponent<Button>();
        btnMask = transform.Find("mask").GetComponent<Button>();
        airdropBetPanel = transform.Find("root").GetComponent<AirdropBetPanel>();
        // Init must run before detailsItem is read below, since Init fills that list.
        airdropBetPanel.Init();
        selects = new List<GameObject>();
        btn_right = transform.Find("root/btn_right").GetComponent<Button>();
        btn_left = transform.Find("root/btn_left").GetComponent<Button>();

        allCount = airdropBetPanel.detailsItem.Count;
        Transform Sliding = transform.Find("root/Sliding");
        int tabCount = Sliding.childCount;
        for (int i = 0; i < tabCount; i++)
        {
            GameObject select = Sliding.GetChild(i).Find("Select").gameObject;
            selects.Add(select);
            select.SetActive(false);
        }

        var _tables = GContext.container.Resolve<Tables>();
        var playerData = GContext.container.Resolve<PlayerData>();
        List<EnergyDef> TbEnergyDef = _tables.TbEnergyDef.DataList;
        for (int i = 0; i < TbEnergyDef.Count; i++)
        {
            if (TbEnergyDef[i].AirDrop > 0)
            {
                ShowAirDropIndex = i;
                break;
            }
        }

        // Maps magnification to a page: with ShowAirDropIndex 6 and allCount 4, magnifications 6
        // to 9 give pages 0 to 3, and any other value leaves indexCurrent at 0.
        if (playerData.magnification >= ShowAirDropIndex && playerData.magnification < ShowAirDropIndex + allCount)
        {
            indexCurrent = playerData.magnification - ShowAirDropIndex;
        }

        Show();
    }

    void Start()
    {
        _btnClose.onClick.AddListener(() =>
        {
            OnClickClose();
        });
        btnMask.onClick.AddListener(() =>
        {
            OnClickClose();
        });
        btn_right.onClick.AddListener(() =>
        {
            OnClickRight();
        });
        btn_left.onClick.AddListener(() =>
        {
            OnClickLeft();
        });
    }

    private void OnClickRight()
    {
        indexCurrent++;
        // Wraps past the last page back to the first, e.g. with 4 pages, 3 becomes 0.
        if (indexCurrent >= allCount)
        {
            indexCurrent = 0;
        }
        Show();
    }

    private void OnClickLeft()
    {
        indexCurrent--;
        // Wraps before the first page to the last, e.g. with 4 pages, -1 becomes 3.
        if (indexCurrent < 0)
        {
            indexCurrent = allCount - 1;
        }
        Show();
    }

    void Show()
    {
        airdropBetPanel.Show(indexCurrent);
        // Tab markers are matched by position, so a tab lights only when its child order equals
        // the page index.
        for (int i = 0; i < selects.Count; i++)
        {
            selects[i].SetActive(i == indexCurrent);
        }
    }

    private void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.AirdropBetInfoPopupPanel);
    }

}
