/*
 * Fills one row of the role base info list with a localized label and the player's progress in one
 * dungeon type, or "-" when there is none. SetData casts sysId to InfoType to choose a formatter.
 * Material dungeons and the tower format a layer, ring dungeons format damage plus a level badge,
 * and the main city formats a layer and a wave. Progress comes from the DungeonModule or
 * DungeonData singletons, and the value text falls back to EMPTY_TXT when data is missing.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class RoleBaseTxtItem : LoopScrollCellItemDelegate
    {
        const string EMPTY_TXT = "-";
        private Text LvNum_Txt;
        private Text Value_Txt;
        private Text Num_Txt;
        private GameObject LvIcon;
        /// <summary>
        /// Row config; its des entry is localized into the format string that receives the numbers
        /// computed below.
        /// </summary>
        RoleBaseInfo infoData;

        public override void Initialize(LoopScrollCellItem cellItem, Transform transform)
        {
            base.Initialize(cellItem, transform);
            InitCom(transform);

        }

        void InitCom(Transform transform)
        {
            LvIcon = transform.Find("LvIcon").gameObject;
            Num_Txt = transform.Find("Num_Txt").GetComponent<Text>();
            Value_Txt = transform.Find("Value_Txt").GetComponent<Text>();
            LvNum_Txt = transform.Find("LvIcon/LvNum_Txt").GetComponent<Text>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            infoData = data as RoleBaseInfo;
            Num_Txt.text = Lang.Ins.DBGet(infoData.db.infoName);

            // Without dungeon data nothing can be computed, so the row shows "-" and the level
            // badge is hidden.
            if (ManagedSingleton<DungeonModule>.Ins.Data == null)
            {
                Value_Txt.text = EMPTY_TXT;
                GameObjectUtil.SetActive(LvIcon, false);
                return;
            }

            // The badge follows the config flag here, but for ring rows SetStyle3 shows or hides
            // it again and has the final say.
            GameObjectUtil.SetActive(LvIcon, infoData.db.identifying == 1);
            switch ((InfoType)infoData.sysId)
            {
                case InfoType.MainCity:
                    int maxLayer = ManagedSingleton<DungeonModule>.Ins.Data.MainDungeon.MaxLayer;
                    int maxWave = ManagedSingleton<DungeonModule>.Ins.Data.MainDungeon.MaxWave;
                    // Layer 1, wave 1 counts as no progress and shows "-". Otherwise the wave is
                    // shown as maxWave minus MainCityWave. When that offset would be zero, the
                    // previous layer is shown with wave 10 instead; for example maxLayer 5 with
                    // maxWave equal to MainCityWave formats as (4, 10).
                    if (maxLayer == 1 && maxWave == 1)
                    {
                        SetStyle1(null, 0, 0);
                    }
                    else if (maxWave == (int)MainCityWaveEnum.MainCityWave)
                    {
                        SetStyle1(Lang.Ins.DBGet(infoData.des), maxLayer - 1, 10);
                    }
                    else
                    {
                        SetStyle1(Lang.Ins.DBGet(infoData.des), maxLayer, maxWave - (int)MainCityWaveEnum.MainCityWave);
                    }
                    break;
                case InfoType.GoldStone:
                    SetMaterialDungeonInfo(Lang.Ins.DBGet(infoData.des), (int)DungeonTypeEnum.MATERIAL_GOLD);
                    break;
                case InfoType.EquipmentStone:
                    SetMaterialDungeonInfo(Lang.Ins.DBGet(infoData.des), (int)DungeonTypeEnum.MATERIAL_EQUIP);
                    break;
                case InfoType.DiamondStone:
                    SetMaterialDungeonInfo(Lang.Ins.DBGet(infoData.des), (int)DungeonTypeEnum.MATERIAL_JEWEL);
                    break;
                case InfoType.Tower:
                    // The tower reads its ClimbDungeonInfo directly; a missing info shows "-", and
                    // SetStyle2 subtracts one from its Layer.
                    ClimbDungeonInfo climbInfo = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<ClimbDungeonInfo>((int)DungeonTypeEnum.MORRIS_TOWER);
                    if (climbInfo == null)
                    {
                        SetStyle2(null, 0);
                    }
                    else
                    {
                        SetStyle2(Lang.Ins.DBGet(infoData.des), climbInfo.Layer);
                    }
                    break;
                case InfoType.Boss:
                    SetMaterialDungeonInfo(Lang.Ins.DBGet(infoData.des), (int)DungeonTypeEnum.MATERIAL_BOSS);
                    break;
                case InfoType.HolyCave:
                    SetMaterialDungeonInfo(Lang.Ins.DBGet(infoData.des), (int)DungeonTypeEnum.MATERIAL_HOLY_CAVE);
                    break;
                case InfoType.WoodRing:  //木灵
                    // Each ring passes its own fixed type key to GetWuXingDungeonInfo; GoldRing
                    // uses 3 and WaterRing uses 4.
                    SetWuXingDungeonInfo(Lang.Ins.DBGet(infoData.des), 1);
                    break;
                case InfoType.FireRing:
                    SetWuXingDungeonInfo(Lang.Ins.DBGet(infoData.des), 2);
                    break;
                case InfoType.WaterRing:
                    SetWuXingDungeonInfo(Lang.Ins.DBGet(infoData.des), 4);
                    break;
                case InfoType.SoilRing:
                    SetWuXingDungeonInfo(Lang.Ins.DBGet(infoData.des), 5);
                    break;
                case InfoType.GoldRing:
                    SetWuXingDungeonInfo(Lang.Ins.DBGet(infoData.des), 3);
                    break;
                case InfoType.WeiKeRing:
                    RingDungeonInfo ringInfo = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<RingDungeonInfo>((int)DungeonTypeEnum.WEIKE_RING);
                    if (ringInfo == null)
                    {
                        SetStyle3(null, null, 0);
                    }
                    else
                    {
                        SetStyle3(Lang.Ins.DBGet(infoData.des), ringInfo.MaxHurt, ringInfo.Level);
                    }
                    break;
            }
        }

        /// <summary>
        /// No info, or a Layer of 1, shows "-". Otherwise SetStyle2 displays Layer - 1, so a stored
        /// Layer of 7 shows as 6.
        /// </summary>
        private void SetMaterialDungeonInfo(string format, int type)
        {
            MaterialDungeonInfo info = ManagedSingleton<DungeonData>.Ins.GetMaterialDungeonInfo(type);
            if (info == null || info.Layer == 1)
            {
                SetStyle2(null, 0);
            }
            else
            {
                SetStyle2(format, info.Layer);
            }
        }

        /// <summary>
        /// A ring with no info or zero maxHurt shows "-" and hides the badge; otherwise maxHurt and
        /// level go to SetStyle3.
        /// </summary>
        private void SetWuXingDungeonInfo(string format, int type)
        {
            WuxingInfo info = ManagedSingleton<DungeonData>.Ins.GetWuXingDungeonInfo(type);
            if (info == null || info.maxHurt == 0)
            {
                SetStyle3(null, null, 0);
            }
            else
            {
                SetStyle3(format, info.maxHurt, info.level);
            }
        }

        /// <summary>
        /// Passes layer as {0} and wave as {1}; a null or empty format, used for the no-progress
        /// case, shows "-".
        /// </summary>
        private void SetStyle1(string format, int layer, int wave)
        {
            if (string.IsNullOrEmpty(format))
            {
                Value_Txt.text = EMPTY_TXT;
            }
            else
            {
                Value_Txt.text = string.Format(format, layer, wave);
            }
        }

        /// <summary>
        /// Shows layer - 1. A layer of 1 counts as no progress, so it gives "-" just as a missing
        /// format does.
        /// </summary>
        private void SetStyle2(string format, int layer)
        {
            if (string.IsNullOrEmpty(format) || layer == 1)
            {
                Value_Txt.text = EMPTY_TXT;
            }
            else
            {
                Value_Txt.text = string.Format(format, layer - 1);
            }
        }

        /// <summary>
        /// The format check comes first, so calls with a null bigInt stop at IsNullOrEmpty and
        /// never compare it with 0. Otherwise the damage is formatted with ToString(2, false), the
        /// level goes into the badge and the badge is turned on.
        /// </summary>
        private void SetStyle3(string format, BigInt bigInt, int level)
        {
            if (string.IsNullOrEmpty(format) || bigInt == 0)
            {
                Value_Txt.text = EMPTY_TXT;
                GameObjectUtil.SetActive(LvIcon, false);
            }
            else
            {
                Value_Txt.text = string.Format(format, bigInt.ToString(2, false));
                LvNum_Txt.text = level.ToString();
                GameObjectUtil.SetActive(LvIcon, true);
            }
        }
        public override void OnClear()
        {
            base.OnClear();
        }


    }
}
