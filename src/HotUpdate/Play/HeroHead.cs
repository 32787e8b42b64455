/*
 * Drives the overhead bar of a hero unit, built from the hero head bar prefab. OnInit finds the
 * name text, the two hp masks and the title icon and text, then fills them from unitData and the
 * current scene. The name, its colour and the visible hp mask depend on faction and map type. The
 * title comes from TitleDB plus localized strings, and the hp fill follows Hp over MaxHp. OnInit
 * subscribes ValidateTitle to the language-selected event and Release removes it while freeing
 * held asset ids, so the two calls must stay paired.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Asset;
using HotUpdate.Event;
using Spine.Unity;
using System;
using UnityEngine;
using static UnityEngine.EventSystems.EventTrigger;
using Color = UnityEngine.Color;
using Debug = UnityEngine.Debug;
using i32 = System.Int32;
using t32 = System.Int32;
using t64 = System.Int64;
using TMP_SpriteAsset = TMPro.TMP_SpriteAsset;
using u32 = System.UInt32;
using u64 = System.UInt64;
using Vector3 = UnityEngine.Vector3;

namespace HotUpdate.Play
{
    public class HeroHead : BaseHead<HeroData>
    {
        //角色名字
        private SuperTextMesh nameTxt;

        //血条
        private GameObject hp_bg_img;
        /// <summary>
        /// Fill used for the local player's own faction. DoValidateText shows exactly one of this
        /// and hp_enemy_mask, and ValidateHp writes the same value to both.
        /// </summary>
        private SpriteRendererMask hp_mask;
        private SpriteRendererMask hp_enemy_mask;
        //称号
        private SpriteRenderer sprite;

        private SuperTextMesh TitleTxt;
        /// <summary>
        /// Asset handles: Release frees each one that is above zero and resets it to zero, so a
        /// second Release skips it.
        /// </summary>
        private int attrAssetId;
        private int iconAssetId;
        private enum TitleState
        {
            //隐藏
            NONE,
            TEXT,
            IMAGE,
            MOVIE,
            IMAGE_TEXT,
            MOVIE_TEXT
        }
        /// <summary>
        /// Handle freed by ReleaseAsset when above zero.
        /// </summary>
        private int titleAssetId = 0;
        private TitleState titleState = TitleState.NONE;
        /// <summary>
        /// True for a hero that is not the local player on a map whose MapBaseDB sets
        /// BaseShieldHeroInfo. Such a hero keeps the map's uniform name instead of a real player
        /// name.
        /// </summary>
        private bool shieldHeroInfo;

        public override void Release()
        {
            base.Release();
            if (attrAssetId > 0)
            {
                Singleton<AssetModule>.Ins.Release(attrAssetId);
                attrAssetId = 0;
            }
            if (iconAssetId > 0)
            {
                Singleton<AssetModule>.Ins.Release(iconAssetId);
                iconAssetId = 0;
            }
            // Undoes the WatchEvent from OnInit, so a released head stops reacting to language
            // changes.
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Setting_LanguageSelected, ValidateTitle);
            ClearTitle();
        }

        public override void ValidateText()
        {
            // HeadRoot goes through Unity's bool conversion, so a destroyed root object also stops
            // the update.
            if (Released || !HeadRoot)
            {
                return;
            }
            DoValidateText();
            ValidateItemPosition();
        }

        public override void ValidateHp()
        {
            // Skips while the head is hidden or the hp bar is off for a dead unit. SetActive and
            // ValidateHpActive call this again when those states change.
            if (Released || !HeadRoot || !Active || !hp_bg_img.activeSelf)
            {
                return;
            }
            // Both masks get the same Hp/MaxHp ratio from BigInt.DividerToDouble, e.g. 250 of 1000
            // gives 0.25, so the hidden mask is already correct if the faction view switches.
            hp_enemy_mask.FillAmount = hp_mask.FillAmount = (float)BigInt.DividerToDouble(unitData.Hp, unitData.MaxHp);
        }

        public override void ValidateHpActive()
        {
            if (Released || !HeadRoot)
            {
                return;
            }

            // The bar is turned on before ValidateHp because ValidateHp returns early while
            // hp_bg_img is inactive.
            if (!unitData.IsDead)
            {
                GameObjectUtil.SetActive(hp_bg_img, true);
                ValidateHp();
            }
            else
            {
                GameObjectUtil.SetActive(hp_bg_img, false);
            }
        }

        public override bool SetActive(bool value)
        {
            // Acts only when the base reports a change. On becoming active the fill is refreshed,
            // because ValidateHp ignored Hp changes while the head was inactive.
            if (base.SetActive(value))
            {
                if (Active)
                {
                    ValidateHp();
                }
                return true;
            }
            return false;
        }

        public override void ValidateTitle()
        {
            if (Released || !HeadRoot)
            {
                return;
            }
            // DoValidateTitle returns false on every branch.
            bool validated = DoValidateTitle();
            if (validated)
            {
                ValidateItemPosition();
            }
        }

        public override void ValidateIcon()
        {

        }
        protected override string GetPrefabPath()
        {
            return "UI/Fight/HeadBar/HeroHeadBar.prefab";
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Child names must match the prefab: Find returns null for a missing child, and the
            // following member access throws.
            hp_bg_img = HeadRoot.transform.Find("hp_bg_img").gameObject;
            hp_mask = hp_bg_img.transform.Find("hp_img").GetComponent<SpriteRendererMask>();
            hp_enemy_mask = hp_bg_img.transform.Find("hp_enemy_img").GetComponent<SpriteRendererMask>();

            nameTxt = HeadRoot.transform.Find("Name_Txt").GetComponent<SuperTextMesh>();

            sprite = HeadRoot.transform.Find("TitleIcon").GetComponent<SpriteRenderer>();
            TitleTxt = HeadRoot.transform.Find("TitleIcon/TitleTxt").GetComponent<SuperTextMesh>();
            // Title text starts empty and state starts at NONE before DoValidateTitle fills them.
            TitleTxt.text = string.Empty;
            titleState = TitleState.NONE;
            MapBaseDB mapdb = Singleton<SceneController>.Ins.MapDB;
            // Must be set before DoValidateText, which reads it to decide whether real names may
            // replace the uniform name.
            shieldHeroInfo = (!unitData.IsSelf && (mapdb != null && mapdb.BaseShieldHeroInfo));
            // DoValidateText runs before ValidateHpActive, so the faction's mask is chosen before
            // the fill is written.
            DoValidateText();
            ValidateHpActive();
            DoValidateTitle();
            // The title text and colour come from localized strings, so a language change re-runs
            // ValidateTitle.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Setting_LanguageSelected, ValidateTitle);
        }

        protected override void ValidateBinder()
        {
            // Reset to null first, so an inactive unit or one without EffectiveMoveTrans keeps no
            // stale binder.
            binder = null;
            if (unit.Actived && unit.Unit.Body.EffectiveMoveTrans)
            {
                binder = unit.Unit.Body.EffectiveMoveTrans.GetTransformBinder("BP_UI");
            }
        }

        private void DoValidateText()
        {
            // The name object is only active on KingWar, RoleBattle and Arena3V3 maps, but the
            // text is still set on every map.
            GameObjectUtil.SetActive(nameTxt, Singleton<SceneModule>.Ins.MapType == (int)E_MapType.KingWar || Singleton<SceneModule>.Ins.MapType == (int)E_MapType.RoleBattle 
                || Singleton<SceneModule>.Ins.MapType == (int)E_MapType.Arena3V3);
            // Default name is the map's uniform name, or empty when there is no MapDB or no name.
            string heroName = Singleton<SceneController>.Ins.MapDB?.BaseHeroUniformName ?? string.Empty;

            if (!shieldHeroInfo && ManagedSingleton<ArenaData>.Ins.choosePlayer != null)
            {
                // When an arena opponent is chosen, a hero of the local player's faction shows the
                // local player's name and any other hero shows the opponent's profile name.
                heroName = unitData.faction == GlobalModule.SelfData.faction ? GlobalModule.SelfData.Name : ManagedSingleton<ArenaData>.Ins.choosePlayer?.HeroProfile.Name.ToStringUtf8();
            }

            if (!shieldHeroInfo && Singleton<SceneModule>.Ins.MapType == (int)E_MapType.Arena3V3)
            {
                // On Arena3V3 a lookup by guid overrides the name above whenever it finds a
                // player.
                Arena3V3PlayerData player = ManagedSingleton<Arena3V3Data>.Ins.GetHeroDataBtGuid(unitData.Guid);
                if (player != null)
                {
                    heroName = player.name;
                }
            }
            if (unitData.faction != GlobalModule.SelfData.faction)
            {
                // Other factions get the enemy name colour and the enemy hp mask; the local
                // player's faction gets the other pair.
                nameTxt.color = ColorUtil.HexToColor("ff3838");
                GameObjectUtil.SetActive(hp_mask, false);
                GameObjectUtil.SetActive(hp_enemy_mask, true);
            }
            else
            {
                GameObjectUtil.SetActive(hp_mask, true);
                GameObjectUtil.SetActive(hp_enemy_mask, false);
                nameTxt.color = ColorUtil.HexToColor("8de7f5");
            }

            if (Singleton<SceneModule>.Ins.MapType == (int)E_MapType.RoleBattle)
            {
                // RoleBattle always shows one localized placeholder name, replacing every name
                // chosen above.
                nameTxt.text = Singleton<Lang>.Ins.Get("神秘人");
                return;
            }

            nameTxt.text = heroName; 
        }
        /// <summary>
        /// Strips every &lt;/color&gt; tag, drops the first 16 characters and sizes by what
        /// remains. Eight characters or fewer give 0.24. Otherwise gwnum is at least 1, so 0.24 -
        /// 0.4 * gwnum is negative and 0.15 is returned: 9 characters give gwnum 1, size -0.16,
        /// result 0.15. Text shorter than 16 characters after stripping makes Substring throw.
        /// </summary>
        public float GetTextSize(string str)
        {
            //从前面16个字符开始 ，结尾
            string str1 = str.Replace("</color>", "");
            string str2 = str1.Substring(16);
            if(str2.Length <= 8)
            {
                return 0.24f;
            }
            int gwnum = (str2.Length - 6)/2;
            float size = 0.24f - 0.4f * gwnum;
            size = size < 0 ? 0.15f : size;
            return size;
        }
        public void LoadImageRender(string name)
        {
            // Path is the title atlas prefix plus the TitleDB icon name.
            string resPath = UIAssetDefine.AtLoadTitle + name;
            Singleton<AssetModule>.Ins.LoadAsync<Sprite>(resPath, (ser, asset) =>
            {
                // The callback runs when the load finishes. It assigns only when an asset arrived
                // and the renderer field is set.
                if (asset && sprite != null)
                {
                    sprite.sprite = asset;
                }
            });
        }
        /// <summary>
        /// Returns the six characters starting at index 8, which callers pass to HexToColor as a
        /// hex colour; a string shorter than 14 characters throws.
        /// </summary>
        public string GetColor(string str)
        {
            return str.Substring(8, 6);
        }
        /// <summary>
        /// Removes every &lt;/color&gt; tag and returns everything from index 15 on, which
        /// DoValidateTitle uses as the title text.
        /// </summary>
        public string Getname(string name)
        {
            string str1 = name.Replace("</color>", "");
            string str2 = str1.Substring(15);
            return str2;
        }
        private bool DoValidateTitle()
        {
            if (unitData != null)
            {
                // Title id 0 means no title. Hiding the icon also hides TitleTxt, which is its
                // child.
                if (unitData.title != 0)
                {
                    GameObjectUtil.SetActive(sprite, true);
                    // The localized colorname string supplies the text, colour and size of the
                    // title; the outline colour comes straight from TitleDB.
                    TitleDB db = DB.Get<TitleDB>(unitData.title);
                    LoadImageRender(db.icon);
                    TitleTxt.text = Getname(Singleton<Lang>.Ins.DBGet(db.colorname));
                    TitleTxt.color = ColorUtil.HexToColor(GetColor(Singleton<Lang>.Ins.DBGet(db.colorname)));
                    TitleTxt.outlineColor = ColorUtil.HexToColor(db.OutLineColor);
                    TitleTxt.size = GetTextSize(Singleton<Lang>.Ins.DBGet(db.colorname));
                    //重新定位
                    TitleTxt.Rebuild();
                }
                else
                {
                    GameObjectUtil.SetActive(sprite, false);
                }
            }
            else
            {
                GameObjectUtil.SetActive(sprite, false);
            }
          
            return false;
        }

        private void ReleaseAsset()
        {
            if (titleAssetId > 0)
            {
                Singleton<AssetModule>.Ins.Release(titleAssetId);
                titleAssetId = 0;
            }
        }

        /// <summary>
        /// Only resets titleState; cleared is never changed, so callers always get false.
        /// </summary>
        private bool ClearTitle()
        {
            bool cleared = false;
            titleState = TitleState.NONE;
            return cleared;
        }

        /// <summary>
        /// Wraps non-empty text in angle brackets and colours it by quality: 0 to 6 map to white,
        /// green, blue, purple, orange, red and pink, and any other value to yellow. Null or empty
        /// text gives an empty string.
        /// </summary>
        private string GetTitleText(string text, int quality)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            string titleText = "<" + text + ">";

            switch (quality)
            {
                case 0:
                   titleText = TextMeshColorUtils.GetWhiteColor(titleText);
                   break;
                case 1:
                   titleText = TextMeshColorUtils.GetGreenColor(titleText);
                   break;
                case 2:
                   titleText = TextMeshColorUtils.GetBlueColor(titleText);
                   break;
                case 3:
                   titleText = TextMeshColorUtils.GetPurpleColor(titleText);
                   break;
               case 4:
                   titleText = TextMeshColorUtils.GetOrangeColor(titleText);
                   break;
               case 5:
                   titleText = TextMeshColorUtils.GetRedColor(titleText);
                   break;
               case 6:
                   titleText = TextMeshColorUtils.GetPinkColor(titleText);
                   break;
               default:
                   titleText = TextMeshColorUtils.GetYellowColor(titleText);
                   break;
            }
            return titleText;
        }

        private void ValidateItemPosition()
        {
   

        }
        private void DoValidateItemPosition()
        {
            if (Released) return;
        }
    }
}
