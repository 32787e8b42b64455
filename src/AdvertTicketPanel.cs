/*
 * Fills the child AdvertShopSlot components, in table order, with the TbShopToken rows of type
 * ADTicketToken.
 */
using System;
using UnityEngine;
using asap.core;
using GameCore;

using System.Linq;
using cfg;

public class AdvertTicketPanel : MonoBehaviour
{
    AdvertShopSlot[] advertShopSlots;

    private void Awake()
    {
        advertShopSlots = GetComponentsInChildren<AdvertShopSlot>();
    }

    // Start is called before the first frame update
    void Start()
    {
        cfg.ShopToken[] tokens = GContext.container.Resolve<Tables>().TbShopToken.DataList.Where(x => x.Type ==  ShopToken.TokenTyp.ADTicketToken).ToArray();

        for (int i = 0; i < tokens.Length; i++)
        {
            // Tokens beyond the slot count are dropped, and slots beyond the token count keep no
            // data.
            if (i == advertShopSlots.Length)
            {
                break;
            }

            advertShopSlots[i].SetData(tokens[i]);
        }
    }
}
