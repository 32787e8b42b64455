/*
 * Plain data holder for id, item and addSucPer; it does not implement IDB.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class ManuftureMadicienDB 
    {
          public int id { get; set; } 
          public string item { get; set; } 
          public int addSucPer { get; set; } 
    }
}
