/*
 * Holds one shop pack's config, manager row, purchase count, selection object and centering
 * callback.
 */
using System;
using cfg;
using UnityEngine;

public class PackData
{
   public ShopPackManager packM;
   public Pack            pack;
   public int             num;
   
   public GameObject      select;
   
   public Action< PackData> OnCenter;
}
