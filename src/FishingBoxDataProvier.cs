/*
 * Tracks fishing box selection, box opening and the points-for-box reward track. The constructor
 * reads the config tables once, and progress lives in the resolved FishingBoxData save object. The
 * selection is held as an ID and a quality that stay in step: box IDs are treated as consecutive
 * from the first TbBox row, so quality q maps to that ID plus q. Most lookups take -1 to mean the
 * current selection. Points from opened boxes build up until they reach the current level's
 * requirement; OnGetBoxReward then spends them, grants that level's box and moves to the next
 * level. Init must run after construction because it reads the save to pick the starting box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using GameCore;

public class FishingBoxDataProvier
{
    /// <summary>
    /// 宝箱品质数量 由表中宝箱数量决定
    /// </summary>
    static public int QualityCount;

    /// <summary>
    /// 表中首个宝箱的id
    /// </summary>
    static public int firstFishingBoxID;

    public int EventTipID;

    /// <summary>
    /// 活动开启标志
    /// </summary>
    public bool IsUnclocked;

    /// <summary>
    /// 是否可以切换宝箱 初始为true
    /// </summary>
    public bool CanSwitchBox;

    /// <summary>
    /// 当前挑选的物品ID
    /// </summary>
    private int _curSelectedID;

    /// <summary>
    /// 当前挑选的物品ID
    /// </summary>
    public int CurSelectedID
    {
        get
        {
            return _curSelectedID;
        }
        set
        {
            _curSelectedID = value;
            // Keeps the quality in step with the ID by reading the item table, so an ID missing
            // from TbItem throws a KeyNotFoundException here.
            _curSelectedQuality = GetQualityByID(value);

        }
    }
    /// <summary>
    /// 当前挑选的物品品质
    /// </summary>
    private int _curSelectedQuality;

    /// <summary>
    /// 当前挑选的物品品质
    /// 因为品质和资源名称刚好对应 所以只需要取品质值即可
    /// </summary>
    public int CurSelectedQuality
    {
        get
        {
            return _curSelectedQuality;
        }
        set
        {
            _curSelectedQuality = value;
            // A value one step outside the range wraps around, so stepping past either end cycles
            // to the other: with five qualities, -1 becomes 4 and 5 becomes 0.
            if (_curSelectedQuality < 0 || _curSelectedQuality > QualityCount - 1)
            {
                _curSelectedQuality += QualityCount;
                _curSelectedQuality %= QualityCount;
            }
            // The ID is found by offset, not by lookup, so it is only correct while box IDs run
            // consecutively from firstFishingBoxID.
            _curSelectedID = GetIDByQuality(_curSelectedQuality);
        }
    }
    
    /// <summary>
    /// 单次最多开启的宝箱数量
    /// </summary>
    private int maxOpenCount;

    /// <summary>
    /// The saved level is 1-based and must lie between 1 and the number of BoxLevel rows. A stored
    /// 0, or a value past the last row, is reset to 1 and saved before it is returned. The setter
    /// applies the same clamp, so with three levels, incrementing from 3 gives 4, which becomes 1.
    /// </summary>
    public int CurBoxLevel
    {
        get
        {
            int l = Data.CurFishingBoxLevel;
            if (l == 0)
            {
                Data.CurFishingBoxLevel = 1;
                Data.Save();
            }
            int count = _boxLevels.Count;
            if (l > count)
            {
                Data.CurFishingBoxLevel = 1;
                Data.Save();
            }
            return Data.CurFishingBoxLevel;
        }
        set
        {
            int count = value;
            if (value == 0)
            {
                count = 1;
            }
            int lc = _boxLevels.Count;
            if (value > lc)
            {
                count = 1;
            }
            Data.CurFishingBoxLevel = count;
            Data.Save();
        }
    }

    /// <summary>
    /// fishing box data saving
    /// </summary>
    public FishingBoxData Data;

    private Dictionary<int, cfg.Item> _items;
    private Dictionary<int, cfg.ItemDropPackage> _itemDropPackages;
    private Dictionary<int, cfg.BoxLevel> _boxLevels;
    private Dictionary<int, cfg.Box> _boxes;
    private Dictionary<int, cfg.BoxInit> _boxInits;
    /// <summary>
    /// Reads the first row and the row count of TbBox into the static fields, so TbBox must not be
    /// empty. These statics are shared by every instance and are overwritten each time an instance
    /// is constructed.
    /// </summary>
    public FishingBoxDataProvier(cfg.Tables table)
    {
        firstFishingBoxID = table.TbBox.DataList[0].ID;
        QualityCount = table.TbBox.DataList.Count;
        _items = table.TbItem.DataMap;
        _itemDropPackages = table.TbItemDropPackage.DataMap;
        _boxLevels = table.TbBoxLevel.DataMap;
        _boxInits = table.TbBoxInit.DataMap;
        _boxes = table.TbBox.DataMap;
        maxOpenCount = table.TbGlobalConfig.BoxMaxOpenCount;

        Data = GContext.Resolve<FishingBoxData>();
    }

    /// <summary>
    /// 初始化应该在entermainscene之后再初始化
    /// </summary>
    public void Init()
    {
        CanSwitchBox = true;
        // GetNextValidFishingBoxSelectedID returns -1 when no box qualifies, and then the first
        // table box is chosen. Going through CurSelectedID also sets the matching quality.
        CurSelectedID = Data.GetNextValidFishingBoxSelectedID() == -1 ? firstFishingBoxID : Data.GetNextValidFishingBoxSelectedID();
    }

    public List<int> GetFishingBoxDropID(int itemID = -1)
    {
        if (itemID == -1)
        {
            itemID = CurSelectedID;
        }

        // The open is recorded before the drop list is chosen, so the count read back below
        // already includes this open.
        Data.AddBoxOpenCount(itemID);

        if(_boxInits.ContainsKey(itemID))
        {
            var boxInit = _boxInits[itemID];
            int count = Data.GetFishingBoxOpenCount(itemID);
            // A BoxInit row overrides the first few opens. With two DropChange entries, open 1
            // uses DropChange[0] and open 2 uses DropChange[1]; open 3 and later fall back to the
            // drop package keyed by the box's own ID.
            if (count <= boxInit.DropChange.Count && count != 0)
            {
                return _itemDropPackages[boxInit.DropChange[count - 1]].DropList;
            }
        }

        return _itemDropPackages[itemID].DropList;
    }

    /// <summary>
    /// 传入itemid默认返回当前物品的名称
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public string GetFishingBoxName(int itemID = -1)
    {
        if (itemID == -1)
        {
            return LocalizationMgr.GetFormatTextValue(_items[CurSelectedID].Name_l10n_key);
        }

        return LocalizationMgr.GetFormatTextValue(_items[itemID].Name_l10n_key);
    }

    /// <summary>
    /// 传入itemid默认返回当前物品的奖励标题
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public string GetFishingBoxRewardTitle(int itemID = -1)
    {
        if (itemID == -1)
        {
            return LocalizationMgr.GetFormatTextValue(_itemDropPackages[CurSelectedID].Desc_l10n_key);
        }

        return LocalizationMgr.GetFormatTextValue(_itemDropPackages[itemID].Desc_l10n_key);
    }

    /// <summary>
    /// 传入itemid 默认返回道具表里的Desc_l10n_key
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public string GetFishingBoxDesc(int itemID = -1)
    {
        if (itemID == -1)
        {
            return LocalizationMgr.GetFormatTextValue(_items[CurSelectedID].Desc_l10n_key);
        }

        return LocalizationMgr.GetFormatTextValue(_items[itemID].Desc_l10n_key);
    }

    public string GetFishingBoxTitleImg(int itemID = -1)
    {
        // Image names are 1-based while qualities start at 0, so quality 0 gives
        // bg_fishingbox_title_1.
        string prefix = "bg_fishingbox_title_";
        if (itemID == -1)
        {
            return prefix + (CurSelectedQuality + 1).ToString();
        }

        return prefix + (GetQualityByID(itemID) + 1).ToString();
    }

    public string GetFishingBoxTipImg(int itemID = -1)
    {
        // Uses the same 1-based naming as the title image.
        string prefix = "bg_fishingbox_tips_";
        if (itemID == -1)
        {
            return prefix + (CurSelectedQuality + 1).ToString();
        }

        return prefix + (GetQualityByID(itemID) + 1).ToString();
    }

    /// <summary>
    /// 从表中获取道具
    /// </summary>
    /// <returns></returns>
    public string GetFishingBoxIcon(int itemID = -1)
    {
        if (itemID == -1)
        {
            return _items[CurSelectedID].Icon;
        }

        return _items[itemID].Icon;
    }

    /// <summary>
    /// 通过宝箱ID获取品质
    /// </summary>
    /// <returns></returns>
    public int GetQualityByID(int itemID)
    {
        return _items[itemID].Quality;
    }

    /// <summary>
    /// 通过品质获取ID
    /// </summary>
    /// <returns></returns>
    public int GetIDByQuality(int quality)
    {
        return firstFishingBoxID + quality;
    }

    public void SetBoxRewardScore(int itemID, int count)
    {
        // Points added are the box row's PointsGain times the number opened, for example 20 each
        // for 3 boxes adds 60. ChangeCurScore saves them at once.
        ChangeCurScore(_boxes[itemID].PointsGain * count);
    }

    public void GetRewardsInfo(List<FishingBoxInfoBar.RewardItemInfo> infos, int itemID = -1)
    {
        // Every slot is hidden first so slots beyond this package's display list stay hidden. Slot
        // i is then filled from ItemDisplay[i], so infos needs at least as many entries as
        // ItemDisplay.
        foreach(var item in infos)
        {
            item.Tran.gameObject.SetActive(false);
        }

        cfg.ItemDropPackage dropPackage;
        if(itemID == -1)
        {
            dropPackage = _itemDropPackages[CurSelectedID];
        }
        else
        {
            dropPackage = _itemDropPackages[itemID];
        }

        var UIService = GContext.Resolve<IUIService>();

        for (int i = 0; i < dropPackage.ItemDisplay.Count; i++)
        {
            var item = _items[dropPackage.ItemDisplay[i]];

            string name = LocalizationMgr.GetFormatTextValue(item.Name_l10n_key);
            string count = "";

            // ProbDisplay holds fractions, so 0.25 is shown as 25%.
            float quality = dropPackage.ProbDisplay[i] * 100;
            if(item.Type == StaticValue.ItemType.Coin && item.SubType == StaticValue.ItemSubType.FishingBox)
            {
                float extra = GContext.Resolve<PlayerItemData>().ExtraCoinMag();
                // Coin amounts for fishing boxes are stored as a min-max string. Each bound is
                // scaled by the player's extra coin multiplier and rounded to an integer.
                List<int> countList = dropPackage.CountDisplay[i].Split('-').ToList().Select(x => (int)System.Math.Round(int.Parse(x)*extra)).ToList();
                for (int j = 0; j < countList.Count - 1; j++)
                {
                    // The division by 10 is integer division, so each bound is cut down to a
                    // multiple of ten. For example, 100-250 with a multiplier of 1.5 gives 150 and
                    // 375, shown as 150-370.
                    count += (UnityEngine.Mathf.Round(countList[j]/10)*10).ToString() + "-";
                }
                count += (UnityEngine.Mathf.Round(countList[countList.Count-1] / 10)*10).ToString() + " " + quality.ToString() + "%";

            }
            else
            {
                count = dropPackage.CountDisplay[i] + " " + quality.ToString() + "%";
            }

            
            infos[i].Reset(name, count);
            UIService.SetImageSprite(infos[i].Img, item.Icon);
            infos[i].Tran.gameObject.SetActive(true);
        }
    }

    public int GetCurScore()
    {
        return Data.FishingBoxScore;
    }

    public int GetRequriedScore()
    {
        return _boxLevels[CurBoxLevel].PointsRequired;
    }

    public void ChangeCurScore(int value)
    {
        Data.FishingBoxScore += value;
        Data.Save();
    }

    /// <summary>
    /// 获取当前宝箱级别对应的itemid
    /// </summary>
    /// <returns></returns>
    public string GetBoxRewardIcon()
    {
        int _boxId = _boxLevels[CurBoxLevel].BoxID;
        return _items[_boxId].Icon;
    }

    public int GetBoxRewardID()
    {
        return _boxLevels[CurBoxLevel].BoxID;
    }

    /// <summary>
    /// 当剩余时间倒计时 促发切换新箱子
    /// </summary>
    public void OnGetBoxReward()
    {
        // The cost and the granted box both come from the current level before the increment. The
        // CurBoxLevel setter then saves, which also persists this score change. Extra points carry
        // over: 130 points against a requirement of 100 leaves 30.
        Data.FishingBoxScore -= _boxLevels[CurBoxLevel].PointsRequired;
        Data.SetFishingBoxCount(_boxLevels[CurBoxLevel].BoxID, 1);
        CurBoxLevel ++;
    }

    /// <summary>
    /// 获取可开启的箱子数量
    /// 传入itemid是可选项 如果传入-1即选中当前1-5的箱子 传入任意箱子即返回其数量
    /// </summary>
    /// <returns></returns>
    public int GetBoxCount(int itemID = -1)
    {
        int count;

        if (itemID == -1)
        {
            count = Data.GetFishingBoxCount(CurSelectedID);
        }
        else
        {
            count = Data.GetFishingBoxCount(itemID);
        }
        
        return count;
    }

    /// <summary>
    /// 点击之后返回此次应该打开的数量
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public int GetBoxToOpenCount(int itemID = -1)
    {
        int count = GetBoxCount(itemID);
        // Caps one open at the configured maximum, so holding 12 boxes with a maximum of 10 opens
        // 10.
        if (count <= maxOpenCount)
        {
            return count;
        }
        else
        {
            return maxOpenCount;
        }
    }
}
