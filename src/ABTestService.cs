/*
 * Works out the player's A/B test groups from a server bitmask. Each row of TbABTestInit tests bit
 * ID-1, and a set bit puts that row in group B. Each row adds one letter to the returned version
 * string. A B row of type ABVibrate turns vibration on.
 */
using cfg;
using System.Collections.Generic;
using asap.core;
using game;
using UnityEngine;

public class ABTestService
{
    [Inject]
    public Tables _tables { get; set; }

    public int ABTestValue { get; private set; }

    public List<int> FixedFish => _tables.TbGlobalConfig.FixedFish;

    public bool ABVibrate { get; set; }

    public bool ABShowHand { get; set; } = true;
    
    /// <summary>
    /// ConfigInit前调用
    /// </summary>
    /// <param name="ABTestValue">服务器返回的Value</param>
    public string Init(int ABTestValue)
    {
        this.ABTestValue = ABTestValue;

        List<ABTestInit> abList = _tables.TbABTestInit.DataList;
        string abVersion = "";
        ABVibrate = false;
        for (int i = 0; i < abList.Count; i++)
        {
            ABTestInit data = abList[i];
            // Row ID 1 checks bit 0. With ABTestValue 5 (binary 101), rows 1 and 3 are B and row 2
            // is A.
            if (CheckABTest(data.ID - 1))
            {
                if (data.ABTestType == "ABVibrate")
                {
                    ABVibrate = true;
                }

                // Letters are prepended. With ABTestValue 1 and three rows, the string grows B,
                // AB, AAB, so the first row's letter ends up last.
                abVersion = "B" + abVersion;
            }
            else
            {
                abVersion = "A" + abVersion;
            }
        }
        // The vibration setting is seeded only when the player has never stored one.
        if (!PlayerPrefs.HasKey("Vibration"))
        {
            GContext.container.Resolve<ISettingService>().Vibration = ABVibrate;
        }
        return abVersion;
    }

    private bool CheckABTest(int index)
    {
        int checkValue = 1 << index;
        return ((ABTestValue & checkValue) == checkValue);
    }
}
