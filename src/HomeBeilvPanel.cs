/*
 * Lists the magnification choices drawn from TbEnergyDef as normal and special buttons, locking
 * those whose energy cost exceeds the player's energy. Init wires every button to OnBeilvClick,
 * which hands the clicked item to whoever set it. OnShow refreshes the items from the table, then
 * SetSelect updates their backgrounds and visibility and marks the one at the player's current
 * magnification. Init must run first, since OnShow reads the player data and tables it resolves.
 */
using asap.core;
using cfg;
using GameCore;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class HomeBeilvPanel : MonoBehaviour
{
    public Button btn_close;
    public List<BeilvItem> beilv_special;
    public List<BeilvItem> beilv_normal;

    public Action<BeilvItem> OnBeilvClick;
    private PlayerData playerData;
    private Tables _tables;

    public void Init()
    {
        playerData = GContext.container.Resolve<PlayerData>();
        _tables = GContext.container.Resolve<Tables>();
        for (int i = 0; i < beilv_special.Count; i++)
        {
            // Copied into a local so each lambda captures its own item rather than the loop
            // variable.
            BeilvItem item = beilv_special[i];
            beilv_special[i].btn.onClick.AddListener(() =>
            {
                OnClick(item);
            });
        }
        for (int i = 0; i < beilv_normal.Count; i++)
        {
            BeilvItem item = beilv_normal[i];
            beilv_normal[i].btn.onClick.AddListener(() =>
            {
                OnClick(item);
            });
        }

        btn_close.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
    }

    public void OnShow()
    {
        List<EnergyDef> TbEnergyDef = _tables.TbEnergyDef.DataList;

        int indexNormal = beilv_normal.Count;
        int beilv;
        int currentEnergy = playerData.Energy;
        int specialIndex = 0;
        // An active weekly SuperEnergyMag buff switches energy costs to FishBuffEnergy and is the
        // only case where special items are shown.
        var isSuper = GContext.container.Resolve<BuffDataCenter>().GetWeelyBuffTimeData<SuperEnergyMag>() != null;

        for (int i = 0; i < TbEnergyDef.Count; i++)
        {
            int Energy = TbEnergyDef[i].Energy;
            if (isSuper)
            {
                Energy = TbEnergyDef[i].FishBuffEnergy;
            }
            beilv = TbEnergyDef[i].Mag;
            //普通
            if (i < indexNormal)
            {
                beilv_normal[i].beilvIndex = i;
                beilv_normal[i].beilv = beilv;
                beilv_normal[i].text_beilv.text = string.Format("x{0}", beilv);
                beilv_normal[i].isLock = currentEnergy < Energy;
                beilv_normal[i].isShow = true;
            }
            //特殊
            if (TbEnergyDef[i].Energy == -1 && specialIndex < beilv_special.Count)
            {
                beilv_special[specialIndex].beilvIndex = i;
                beilv_special[specialIndex].beilv = beilv;
                beilv_special[specialIndex].text_beilv.text = string.Format("x{0}", beilv);
                beilv_special[specialIndex].isLock = currentEnergy < Energy;
                beilv_special[specialIndex].isShow = isSuper;
                specialIndex++;
            }

        }
        SetSelect();
    }

    private void SetSelect()
    {
        // Special items are selected by offset past the normal rows: with 8 rows whose Energy is
        // not -1, magnification 9 selects special slot 1.
        var normalCount = _tables.TbEnergyDef.DataList.Where(x => x.Energy != -1).Count();

        for (int i = 0; i < beilv_normal.Count; i++)
        {
            if (beilv_normal[i].isShow)
            {
                // Normal items are selected when magnification equals their slot position.
                beilv_normal[i].bg_selected.gameObject.SetActive(playerData.magnification == i);
                beilv_normal[i].bg_normal.SetActive(!beilv_normal[i].isLock);
                beilv_normal[i].bg_gray.SetActive(beilv_normal[i].isLock);
            }
            beilv_normal[i].gameObject.SetActive(beilv_normal[i].isShow);
        }

        for (int i = 0; i < beilv_special.Count; i++)
        {
            if (beilv_special[i].isShow)
            {
                beilv_special[i].bg_selected.gameObject.SetActive(playerData.magnification - normalCount == i);
                beilv_special[i].bg_normal.SetActive(!beilv_special[i].isLock);
                beilv_special[i].bg_gray.SetActive(beilv_special[i].isLock);
            }
            beilv_special[i].gameObject.SetActive(beilv_special[i].isShow);
        }
    }

    public void OnClick(BeilvItem beilv)
    {
        OnBeilvClick?.Invoke(beilv);
    }
}
