/*
 * Handles the magic weapon module's server replies by registering one handler per reply code. Each
 * handler reads its payload from the ByteBuf. Error replies carry a single int32 code that is
 * mapped to a tip message. Success replies update the shared MagicWeaponData singleton, may close
 * a related window or show a reward popup, and mostly raise an EventModule event so that views can
 * refresh. The full-info reply loads every weapon and also unpacks each fetter group's activation
 * and reward flags from bit fields.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using DG.Tweening;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using HotUpdate.Socket;
using LitJson;
using Proto;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MagicWeaponResponser : BaseResponser
    {
        /// <summary>
        /// Returns the MagicWeapon module number, which identifies the module this responder
        /// serves.
        /// </summary>
        public override int ModId
        {
            get { return (int)ProtoModules.MagicWeapon; }
        }

        /// <summary>
        /// Codes are registered in Err/Ok pairs. Adding a code twice makes Dictionary-style Add
        /// throw, so each reply code may appear only once.
        /// </summary>
        protected override void OnInit()
        {
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponGetAllRsp, OnMagicWeaponGetAll);
            
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponActiveRspErr, OnMagicWeaponActiveErr);
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponActiveRspOk, OnMagicWeaponActiveOk);
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponStarUpgradeRspErr, OnMagicWeaponStarUpgradeErr);
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponStarUpgradeRspOk, OnMagicWeaponUpgradeOk);
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponResonanceUpgradeRspErr, OnMagicWeaponResonanceUpgradeErr);
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponResonanceUpgradeRspOk, OnMagicWeaponResonanceUpgradeOk);
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponSublimationUpgradeRspErr, OnMagicWeaponSublimationUpgradeErr);
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponSublimationUpgradeRspOk, OnMagicWeaponSublimationUpgradeOk);
            
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponFragmentTransfromRspErr, OnMagicWeaponFragmentTransfromErr);
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponFragmentTransfromRspOk, OnMagicWeaponFragmentTransfromOK);
            
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponFetterGetRewardRspErr, OnMagicWeaponFetterGetRewardErr);
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponFetterGetRewardRspOk, OnMagicWeaponFetterGetRewardOk);
            
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponComposeRspErr, OnMagicWeaponResonanceComposeErr);
            handlers.Add((int)EnumMagicWeaponProto.MagicWeaponComposeRspOk, OnMagicWeaponResonanceComposeOk);
        }
        
        /// <summary>
        /// Loads the complete state: first each weapon's active flag and its star, resonance and
        /// sublimation levels, then each fetter group's flags.
        /// </summary>
        private void OnMagicWeaponGetAll(ByteBuf buf)
        {
            MagicWeaponDatasProto data = MessageUtils.DeSerialize<MagicWeaponDatasProto>(buf);
            for (int i = 0; i < data.Data.Count; i++)
            {
                MagicWeaponDataProto proto = data.Data[i];
                ManagedSingleton<MagicWeaponData>.Ins.UpdateMagicWeaponInfo(proto.Id, proto.Active, proto.Star, proto.Resonance,
                    proto.Sublimation);
            }

            // Both lists are created once and cleared at the start of each group, so every group
            // receives only its own bits.
            List<bool> globalAbsol = new List<bool>();
            List<bool> globalAbsol2 = new List<bool>();
            for (int i = 0; i < data.FetterData.Count; i++)
            {
                var proto = data.FetterData[i];
                globalAbsol.Clear();
                globalAbsol2.Clear();
                
                foreach (var item in proto.Active)
                {
                    // Each element adds its low 8 bits, lowest bit first. For example, an element
                    // of 5 appends true, false, true, false, false, false, false, false, so flag k
                    // comes from element k/8, bit k%8.
                    for (int j = 0; j < 8; j++)
                    {
                        bool isActive = ((item & (1 << j)) != 0);
                        globalAbsol.Add(isActive);
                    }
                }

                foreach (var item in proto.RewardStatus)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        bool isActive = ((item & (1 << j)) != 0);
                        globalAbsol2.Add(isActive);
                    }
                }
                // Fetter data arrives in group order, and groups are looked up 1-based, so the
                // first entry updates group 1.
                ManagedSingleton<MagicWeaponData>.Ins.GetFetterInfoByGroup(i + 1).UpdateStatus(globalAbsol, globalAbsol2);
            }

            // Raised only after all weapons and groups are stored, so listeners see the full
            // state.
            EventModule.Ins.TriggerEvent(EventId.MagicWeapon_InfoGetOk, null, null);
        }
        
        /// <summary>
        /// The error handlers share one pattern: read a single int32 code, show a matching message
        /// with ServerErrorCodeOpenTips, and fall back to a generic message that still carries the
        /// code.
        /// </summary>
        private void OnMagicWeaponActiveErr(ByteBuf buf)
        {
            int result = SocketByteUtil.ReadInt32(buf);
            switch (result)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("ID非法", result);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("条件不足", result);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", result);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("法宝激活失败未知类型错误ID", result);
                    break;
            }
        }

        private void OnMagicWeaponActiveOk(ByteBuf buf)
        {
            // The reply carries only the weapon id. The entry is marked active with star,
            // resonance and sublimation levels set to 0.
            int id = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<MagicWeaponData>.Ins.UpdateMagicWeaponInfo(id, true, 0, 0, 0);
            // The details window is closed only if it is currently shown, and this happens before
            // the event so that listeners run after it has gone.
            if (Singleton<WindowManager>.Ins.IsShowActiveSelf<MagicWeaponDetailsWindow>())
            {
                Singleton<WindowManager>.Ins.Close<MagicWeaponDetailsWindow>(true);
            }
            EventModule.Ins.TriggerEvent(EventId.MagicWeapon_ActiveOk, null, id);
        }

        private void OnMagicWeaponStarUpgradeErr(ByteBuf buf)
        {
            int result = SocketByteUtil.ReadInt32(buf);
            switch (result)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("ID非法", result);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("法宝未激活", result);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("已达最大等级", result);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", result);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("法宝升星失败未知类型的错误ID", result);
                    break;
            }
        }

        /// <summary>
        /// Handles a successful star upgrade by adding one to the stored star level instead of
        /// reading a new level from the reply, which holds only the id. For example, star 3 becomes
        /// 4.
        /// </summary>
        private void OnMagicWeaponUpgradeOk(ByteBuf buf)
        {
            int id = SocketByteUtil.ReadInt32(buf);
            var curMagicWeaponData = ManagedSingleton<MagicWeaponData>.Ins.GetInfoById(id);
            curMagicWeaponData.StarLevel = curMagicWeaponData.StarLevel + 1;
            // UpdateDB is called after the level changes, so any level-based data it uses reflects
            // the new value.
            curMagicWeaponData.UpdateDB();
            EventModule.Ins.TriggerEvent(EventId.MagicWeapon_StarUpgradeOk, null, id);
        }

        private void OnMagicWeaponResonanceUpgradeErr(ByteBuf buf)
        {
            int result = SocketByteUtil.ReadInt32(buf);
            switch (result)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("ID非法", result);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("法宝未激活", result);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("已达最大等级", result);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", result);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("法宝共鸣失败未知类型的错误ID", result);
                    break;
            }
        }

        /// <summary>
        /// Same increment pattern as the star upgrade, applied to the resonance level.
        /// </summary>
        private void OnMagicWeaponResonanceUpgradeOk(ByteBuf buf)
        {
            int id = SocketByteUtil.ReadInt32(buf);
            var curMagicWeaponData = ManagedSingleton<MagicWeaponData>.Ins.GetInfoById(id);
            curMagicWeaponData.ResonanceLevel += 1;
            curMagicWeaponData.UpdateDB();
            // A change in resonance level can affect the fetter group's activation, so that
            // group's status is rechecked. The null-conditional call skips this when the group
            // lookup returns null.
            var groupData = ManagedSingleton<MagicWeaponData>.Ins.GetFetterInfoByGroup(curMagicWeaponData.FetterGroup);
            groupData?.CheckActiveStatus();
            EventModule.Ins.TriggerEvent(EventId.MagicWeapon_ResonanceUpgradeOk, null, id);
        }

        private void OnMagicWeaponSublimationUpgradeErr(ByteBuf buf)
        {
            int result = SocketByteUtil.ReadInt32(buf);
            switch (result)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("ID非法", result);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("法宝未激活", result);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("已达最大等级", result);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", result);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("法宝升华失败未知类型的错误ID", result);
                    break;
            }
        }

        /// <summary>
        /// Same increment pattern, applied to the sublimation level.
        /// </summary>
        private void OnMagicWeaponSublimationUpgradeOk(ByteBuf buf)
        {
            int id = SocketByteUtil.ReadInt32(buf);
            var curMagicWeaponData = ManagedSingleton<MagicWeaponData>.Ins.GetInfoById(id);
            curMagicWeaponData.SublimationLevel = curMagicWeaponData.SublimationLevel + 1;
            curMagicWeaponData.UpdateDB();
            EventModule.Ins.TriggerEvent(EventId.MagicWeapon_SublimationUpgradeOk, null, id);
        }

        private void OnMagicWeaponFragmentTransfromErr(ByteBuf buf)
        {
            int result = SocketByteUtil.ReadInt32(buf);
            switch (result)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("参数非法", result);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", result);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("背包满", result);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("重复道具id", result);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("法宝碎片转化失败未知类型错误ID", result);
                    break;
            }
            
            // This second, generic tip opens after the code-specific tip on every failure,
            // including the default case.
            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("法宝碎片转换失败"));
        }

        /// <summary>
        /// The reply holds the resulting item id, then its count, read in that order. These form a
        /// single reward entry for the prize window.
        /// </summary>
        private void OnMagicWeaponFragmentTransfromOK(ByteBuf buf)
        {
            int itemId = SocketByteUtil.ReadInt32(buf);
            int num = SocketByteUtil.ReadInt32(buf);
            CommonItemData data = new CommonItemData(itemId, num);
            List<CommonItemData> itemInfo = new List<CommonItemData>() { data };
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, itemInfo);
            // Uses IsShowed here, where the activate handler uses IsShowActiveSelf, to decide
            // whether the transform popup needs closing.
            if (Singleton<WindowManager>.Ins.IsShowed<MagicWeaponTransformPopWindow>())
            {
                Singleton<WindowManager>.Ins.Close<MagicWeaponTransformPopWindow>(true);
            }
            EventModule.Ins.TriggerEvent(EventId.MagicWeapon_FragmentTransfromOk, null, null);
        }

        private void OnMagicWeaponFetterGetRewardErr(ByteBuf buf)
        {
            int result = SocketByteUtil.ReadInt32(buf);
            switch (result)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("参数非法", result);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("领取条件限制", result);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("已经领取", result);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("背包满", result);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("法宝羁绊领奖失败未知类型错误ID", result);
                    break;
            }
        }

        /// <summary>
        /// The reply holds the fetter group id. CurIndex marks the reward tier that was just
        /// claimed.
        /// </summary>
        private void OnMagicWeaponFetterGetRewardOk(ByteBuf buf)
        {
            int id = SocketByteUtil.ReadInt32(buf);
            var curFetterInfo = ManagedSingleton<MagicWeaponData>.Ins.GetFetterInfoByGroup(id);
            // The claim flag is set at CurIndex, while the level row is read at CurIndex - 1. For
            // example, with CurIndex 2 this sets PrizeStatus[2] and reads LevelDB[1].
            curFetterInfo.PrizeStatus[curFetterInfo.CurIndex] = true;
            
            CommonItemData prizeData = new CommonItemData();
            var curStruct = curFetterInfo.LevelDB[curFetterInfo.CurIndex - 1];
            // An item prize takes precedence over a currency prize, and only the first pair of
            // either is shown. Items fill IntNum and currency fills BigNum. If both are null, a
            // default CommonItemData is shown.
            if (curStruct.PRIZE_ItemStruct != null)
            {
                prizeData.Id = curStruct.PRIZE_ItemStruct.First().Key;
                prizeData.IntNum = curStruct.PRIZE_ItemStruct.First().Value;
            }
            else if (curStruct.PRIZE_CurrencyStruct != null)
            {
                prizeData.Id = curStruct.PRIZE_CurrencyStruct.First().Key;
                prizeData.BigNum = curStruct.PRIZE_CurrencyStruct.First().Value;
            }

            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, new List<CommonItemData>() { prizeData });
            
            // CurIndex is advanced only after the prize is read, so the popup shows the tier just
            // claimed and the next claim moves to the following tier.
            curFetterInfo.CurIndex = curFetterInfo.CurIndex + 1;
            EventModule.Ins.TriggerEvent(EventId.MagicWeapon_FetterGetRewardOk, null, id);
        }

        private void OnMagicWeaponResonanceComposeErr(ByteBuf buf)
        {
            int result = SocketByteUtil.ReadInt32(buf);
            switch (result)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("ID非法", result);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("法宝未激活", result);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("数量错误", result);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", result);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", result);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("法宝共鸣材料合成失败未知类型的错误id", result);
                    break;
            }
        }

        /// <summary>
        /// Two int32 values are read in order and passed straight to the CommonItemData constructor
        /// as one entry for the reward popup. No data is updated and no event is raised here.
        /// </summary>
        private void OnMagicWeaponResonanceComposeOk(ByteBuf buf)
        {
            int id = SocketByteUtil.ReadInt32(buf);
            int newId = SocketByteUtil.ReadInt32(buf);
            CommonItemData data = new CommonItemData(id, newId);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, new List<CommonItemData>() { data });
        }
    }
}
