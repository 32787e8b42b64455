/*
 * Briefly shows the airdrop details page that matches the player's current magnification. Init
 * loads the shared AirdropBetPanel and finds the first energy row that grants airdrops. Show maps
 * magnification onto a page and starts a two-second coroutine that hides the panel again.
 */
using asap.core;
using cfg;
using GameCore;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeAirDropPanel : MonoBehaviour
{
    private PlayerData playerData;
    private Tables _tables;
    AirdropBetPanel airdropBetPanel;
    private int allCount;
    /// <summary>
    /// Stays -1 when no energy row has AirDrop above zero, which makes Show return false.
    /// </summary>
    private int ShowAirDropIndex = -1;

    public void Init()
    {
        _tables = GContext.container.Resolve<Tables>();
        playerData = GContext.container.Resolve<PlayerData>();
        airdropBetPanel = transform.Find("AirdropBetPopupPanel/root").GetComponent<AirdropBetPanel>();
        airdropBetPanel.Init();

        allCount = airdropBetPanel.detailsItem.Count;

        List<EnergyDef> TbEnergyDef = _tables.TbEnergyDef.DataList;
        for (int i = 0; i < TbEnergyDef.Count; i++)
        {
            if (TbEnergyDef[i].AirDrop > 0)
            {
                ShowAirDropIndex = i;
                break;
            }
        }
    }

    public bool Show()
    {
        if (ShowAirDropIndex == -1)
        {
            return false;
        }
        // Stopping the pending Hide restarts the two-second timer on each call; stopping by name
        // works because the coroutine is also started by name.
        StopCoroutine("Hide");
        // With ShowAirDropIndex 6 and four pages, magnifications 6 to 9 show pages 0 to 3; other
        // values hide the panel and return false.
        if (playerData.magnification >= ShowAirDropIndex && playerData.magnification < ShowAirDropIndex + allCount)
        {
            gameObject.SetActive(true);
            airdropBetPanel.Show(playerData.magnification - ShowAirDropIndex);
            StartCoroutine("Hide");
            return true;
        }
        else
        {
            gameObject.SetActive(false);
            return false;
        }
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(2);
        gameObject.SetActive(false);
    }
}
