/*
 * Drives one stronghold marker on the battle map. The constructor finds the child widgets by path
 * once. SetData binds a StrongholdInfo and BaseView and draws the name, owner, guard HP, home-base
 * marks and hero list, and event handlers later redraw parts of it. Take subscribes twelve
 * handlers; Restore removes the same twelve, parks the object under the hidden layer and releases
 * any running effect, so the two calls bracket each use of a pooled item. Clicking the icon opens
 * the combat window for the bound stronghold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Proto;
using AOT;
using HotUpdate.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class StrongholdItem
    {
        private GameObject go;

        private Image icon;
        private Image line;
        private Transform mask;
        private Image home;
        /// <summary>
        /// Hero slots found under Icon/Group, except its last child, which the constructor drops.
        /// LoadGarrisonList fills these slots in order.
        /// </summary>
        private List<Transform> players;
        private Text nameTxt;
        private Text guildNameTxt;
        private Image colorIma;
        private Image hpLight;
        private Text hpTxt;
        public Transform ellipsis;

        private BaseView view;
        private StrongholdInfo info;
        /// <summary>
        /// The effect that plays while fights are going on. A null value means none is playing, and
        /// the fight-start handlers check this so at most one is started.
        /// </summary>
        private Effect effect;

        /// <summary>
        /// Points at the icon child rather than at the item's root object.
        /// </summary>
        public Transform Root => icon.transform;

        public StrongholdItem(GameObject go)
        {
            GameObjectUtil.SetActive(go, true);
            this.go = go;
            icon = go.transform.Find("Icon").GetComponent<Image>();
            home = go.transform.Find("Icon/Home").GetComponent<Image>();
            line = go.transform.Find("Icon/Line").GetComponent<Image>();
            mask = go.transform.Find("Icon/Mask");
            ellipsis = go.transform.Find("Icon/Group/Ellipsis");
            colorIma = go.transform.Find("Color").GetComponent<Image>();

            // OnClick passes the bound info, so it relies on SetData having run first.
            icon.GetComponent<S3Button>().OnClickEvent = OnClick;

            players = new List<Transform>();
            foreach (Transform pl in go.transform.Find("Icon/Group"))
            {
                players.Add(pl);
            }
            // The last child of Icon/Group is taken out of the slot list, so LoadGarrisonList
            // neither fills nor hides it.
            players.RemoveAt(players.Count - 1);

            nameTxt = go.transform.Find("Icon/Name").GetComponent<Text>();
            guildNameTxt = go.transform.Find("Icon/GuildName").GetComponent<Text>();
            hpTxt = go.transform.Find("Icon/Hp/HpTxt").GetComponent<Text>();
            hpLight = go.transform.Find("Icon/Hp/HpLight").GetComponent<Image>();
        }

        /// <summary>
        /// Handlers read the bound info, so this should follow SetData. Every handler except the
        /// leave-guild, guild-transfer and safe-end ones compares the int payload with this
        /// stronghold's db id and ignores other ids.
        /// </summary>
        public void Take()
        {
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdWalfStart, OnWalkStart);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdWalfEnd, OnWalkEnd);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdSafeEnd, OnSafeEnd);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdHpChange, OnHpChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdTeamSet, OnTeamSet);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdTeamBack, OnTeamBack);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdGuildTransfer, OnGuildTransfer);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdFight, OnFightStart);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdResist, OnResistStart);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdStrikeAttack, OnStrikeAttackStart);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdBattleFightEnd, OnFightEnd);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdHeroLeaveGuild, OnLeaveGuild);
        }

        /// <summary>
        /// The object is moved under the hidden layer instead of being destroyed, so it can be
        /// taken again. Releasing and clearing the effect lets the effect == null check in the
        /// fight handlers start a fresh one after reuse.
        /// </summary>
        public void Restore()
        {
            go.transform.SetParent(Container.HideLayer);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdWalfStart, OnWalkStart);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdWalfEnd, OnWalkEnd);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdSafeEnd, OnSafeEnd);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdHpChange, OnHpChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdTeamSet, OnTeamSet);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdTeamBack, OnTeamBack);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdGuildTransfer, OnGuildTransfer);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdFight, OnFightStart);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdResist, OnResistStart);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdStrikeAttack, OnStrikeAttackStart);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdBattleFightEnd, OnFightEnd);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdHeroLeaveGuild, OnLeaveGuild);
            effect?.Release();
            effect = null;
        }

        /// <summary>
        /// Only destroys the GameObject; event subscriptions are removed only by Restore.
        /// </summary>
        public void Destroy()
        {
            UnityEngine.Object.Destroy(go);
        }

        /// <summary>
        /// Moving it to last sibling draws it above its earlier siblings. Scale is reset because
        /// SetParent keeps the world scale by default, which can change localScale.
        /// </summary>
        public void SetParent(Transform parent)
        {
            go.transform.SetParent(parent);
            go.transform.SetAsLastSibling();
            go.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// The root must be a RectTransform; the position is relative to its anchors.
        /// </summary>
        public void SetPosition(Vector3 position)
        {
            (go.transform as RectTransform).anchoredPosition3D = position;
        }

        /// <summary>
        /// The view is stored because later handlers load textures through it. The icon is chosen
        /// by stronghold type and set to native size before the rest is drawn.
        /// </summary>
        public void SetData(BaseView view, StrongholdInfo info)
        {
            this.info = info;
            this.view = view;
            view.LoadTex2dAndSetNative(UIAssetDefine.AtLoadStronghold + ManagedSingleton<StrongholdData>.Ins.GetStrongholdIcon(info.db.type), icon);
            RefreshCom();
            LoadGarrisonList();
        }

        private void RefreshCom()
        {
            // The stronghold name uses one of three colours: one when occupyGuildId is 0
            // (unoccupied), one when IsSelf is true, and one for any other owner.
            string nameCol = info.occupyGuildId.ToLong() == 0 ? "fdd227" : info.IsSelf ? "3cdf5b" : "fa3336";
            nameTxt.text = $"<color=#{nameCol}>{ManagedSingleton<StrongholdData>.Ins.GetStrongholdName(info)}</color>";
            // The guild name uses only two colours, chosen by IsSelf. An empty guild name is
            // replaced by a localized placeholder.
            nameCol = info.IsSelf ? "3cdf5b" : "fa3336";
            var guildName = string.IsNullOrEmpty(info.guildName) ? Singleton<Lang>.Ins.Get("未占领") : info.guildName;
            guildNameTxt.text = $"<color=#{nameCol}>{guildName}</color>";

            // Example: guardHp 300 of MaxGuardHp 1200 gives a fill of 0.25 and the text
            // "300/1200". OnHpChange repeats the same two lines.
            hpLight.fillAmount = (float)info.guardHp / (float)info.MaxGuardHp;
            hpTxt.text = info.guardHp.ToString() + "/" + info.MaxGuardHp.ToString();
            var hpImg = info.IsSelf ? "icon_jdz_27.png" : "icon_jdz_28.png";
            view.LoadTex2d(UIAssetDefine.AtLoadStronghold + hpImg, hpLight);


            // The colour strip shows only when the stronghold is occupied. It takes the occupying
            // guild's colour and sits at y = 15 minus the cell's map offset, so an offset of 40
            // gives -25. Neighbouring cells get the same tint, or are reset to white when
            // unoccupied so they do not keep a previous owner's colour.
            GameObjectUtil.SetActive(colorIma, info.occupyGuildId.ToLong() != 0);
            if (info.occupyGuildId.ToLong() != 0)
            {
                colorIma.color = ManagedSingleton<StrongholdData>.Ins.GetGuildColor(info.occupyGuildId);
                (colorIma.transform as RectTransform).anchoredPosition = new Vector2(0, -info.cell.GetMapOffset() + 15);

                foreach(var nei in info.cell.GetNeighbours())
                {
                    nei.SetColor(colorIma.color);
                }
            }
            else
            {
                foreach(var nei in info.cell.GetNeighbours())
                {
                    nei.SetColor(Color.white);
                }
            }

            // Home and line marks show only when a home base exists and is not occupied. The mask
            // follows InSafeTime here and is hidden later by OnSafeEnd.
            if (info.homeBase != null && !info.homeBase.occupied)
            {
                GameObjectUtil.SetActive(home, true);
                GameObjectUtil.SetActive(line, true);
                var ihome = info.IsSelf ? "icon_jdz_18.png" : "icon_jdz_19.png";
                view.LoadTex2d(UIAssetDefine.AtLoadStronghold + ihome, home);
                var iline = info.IsSelf ? "icon_jdz_22.png" : "icon_jdz_23.png";
                view.LoadTex2d(UIAssetDefine.AtLoadStronghold + iline, line);

                GameObjectUtil.SetActive(mask, ManagedSingleton<StrongholdData>.Ins.InSafeTime);
            }
            else
            {
                GameObjectUtil.SetActive(line, false);
                GameObjectUtil.SetActive(home, false);
                GameObjectUtil.SetActive(mask, false);
            }
        }

        /// <summary>
        /// Builds the hero list in this order: attackers, then garrison. Only if those total 4 or
        /// fewer does it add each fight's attacker, plus that fight's guard when isGuard is false.
        /// Example: 3 attackers and 1 garrison give 4, so fights are added; 3 and 2 give 5, so they
        /// are skipped.
        /// </summary>
        private void LoadGarrisonList()
        {
            var gary = new List<HeroProfileProto>(info.attackList);
            gary.AddRange(info.garrisonList);

            if (gary.Count <= 4)
            {
                foreach (var fight in info.fightList)
                {
                    gary.Add(fight.attackInfo);
                    if (!fight.isGuard)
                    {
                        gary.Add(fight.guardInfo);
                    }
                }
            }

            for (int i = 0; i < players.Count; i++)
            {
                if (i <= gary.Count - 1)
                {
                    // Each shown hero is passed to StrongholdData.UpdateHeroInfo before its slot
                    // is drawn.
                    ManagedSingleton<StrongholdData>.Ins.UpdateHeroInfo(gary[i]);

                    GameObjectUtil.SetActive(players[i], true);
                    // Slot frame: the player's own hero is checked first, then members of the
                    // player's guild, and everyone else gets a third sprite.
                    var findex = GlobalModule.SelfData.HeroId.IsSame(gary[i].Id) ? "icon_jdz_41.png" : ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(gary[i].Gid) ? "icon_jdz_56.png" : "icon_jdz_42.png";
                    var img = players[i].GetComponent<Image>();
                    view.LoadTex2d(UIAssetDefine.AtLoadStronghold + findex, img);
                    var head = players[i].Find("Head").GetComponent<Image>();
                    view.LoadTex2d(UIConfigure.GetHeadIcon(gary[i].HeadID), head);
                }
                else
                {
                    GameObjectUtil.SetActive(players[i], false);
                }
            }

            // Heroes beyond the slot count are not drawn and only turn on the ellipsis. Example: 7
            // heroes with 5 slots show it; exactly 5 heroes do not.
            GameObjectUtil.SetActive(ellipsis, gary.Count > players.Count);
        }

        /// <summary>
        /// The returned effect is stored so the fight handlers can tell one is running, and so
        /// OnFightEnd and Restore can release it.
        /// </summary>
        private void PlayEffect()
        {
            effect = EffectUtils.PlayEffecting(2100143, icon.transform, Vector3.zero);
        }

        /// <summary>
        /// The payload carries only the stronghold id; the new HP is read from the bound info.
        /// </summary>
        private void OnHpChange(object data)
        {
            if ((int)data == info.db.id)
            {
                hpLight.fillAmount = (float)info.guardHp / (float)info.MaxGuardHp;
                hpTxt.text = info.guardHp.ToString() + "/" + info.MaxGuardHp.ToString();
            }
        }

        private void OnWalkStart(object data)
        {
            if ((int)data == info.db.id)
            {
                LoadGarrisonList();
            }
        }

        private void OnWalkEnd(object data)
        {
            if ((int)data == info.db.id)
            {
                LoadGarrisonList();
            }
        }

        private void OnTeamSet(object data)
        {
            if ((int)data == info.db.id)
            {
                LoadGarrisonList();
            }
        }

        private void OnTeamBack(object data)
        {
            if ((int)data == info.db.id)
            {
                LoadGarrisonList();
            }
        }

        /// <summary>
        /// Starts the effect only for this stronghold, only when it has at least one fight, and
        /// only when none is playing. This keeps repeated fight, resist and strike events from
        /// stacking effects.
        /// </summary>
        private void OnFightStart(object data)
        {
            if ((int)data == info.db.id && info.fightList.Count > 0 && effect == null)
            {
                PlayEffect();
            }
        }

        private void OnResistStart(object data)
        {
            if ((int)data == info.db.id && info.fightList.Count > 0 && effect == null)
            {
                PlayEffect();
            }
        }

        private void OnStrikeAttackStart(object data)
        {
            if ((int)data == info.db.id && info.fightList.Count > 0 && effect == null)
            {
                PlayEffect();
            }
        }

        /// <summary>
        /// Heroes are refreshed on every matching end event. The effect is released only once the
        /// fight list is empty, so it keeps playing while other fights remain.
        /// </summary>
        private void OnFightEnd(object data)
        {
            if ((int)data == info.db.id)
            {
                LoadGarrisonList();
                if (info.fightList.Count == 0 && effect != null)
                {
                    effect.Release();
                    effect = null;
                }
            }
        }

        /// <summary>
        /// Takes no payload and checks no id, so every subscribed item refreshes its heroes.
        /// </summary>
        private void OnLeaveGuild()
        {
            LoadGarrisonList();
        }

        /// <summary>
        /// The payload is ignored, so any transfer makes every subscribed stronghold redraw its
        /// owner display and hero list.
        /// </summary>
        private void OnGuildTransfer(object data)
        {
            RefreshCom();
            LoadGarrisonList();
        }

        /// <summary>
        /// Hides the safe-time mask on every subscribed item, whether or not it was showing.
        /// </summary>
        private void OnSafeEnd()
        {
            GameObjectUtil.SetActive(mask, false);
        }

        /// <summary>
        /// Opens the combat window with the bound StrongholdInfo.
        /// </summary>
        private void OnClick()
        {
            Singleton<WindowManager>.Ins.Open<StrongholdCombatWindow>(UIRootType.UI, info);
        }
    }
}
