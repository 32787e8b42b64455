/*
 * Holds an advert entry's ID, index, day, cdTime and isOpen values, with no behaviour.
 */
using UnityEngine;
using cfg;
using GameCore;


public class AdvertData
{
    public int ID;
    public int index;
    public int day;
    public string cdTime;
    public bool isOpen;
}
