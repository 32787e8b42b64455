/*
 * Pop-up for renaming the player, with a character limit and an item cost both read from config.
 * OnInited works out charLimit from a per-pid table and splits the cost into item id and amount.
 * OnShow shows the cost, coloured by whether the bag holds enough. OnChangeName runs the local
 * checks in order, and only then sends the request. The window closes itself when the server's
 * RoleBase_ChangeName event arrives.
 */
using System;
using System.Collections.Generic;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class RoleChangeNameWindow : DoWindow
    {
        public RoleChangeNameWindow() 
        {
            LoadViewPrefab("RoleBase/RoleChangeName.prefab");
        }
        RoleChangeNameComponent component;
        InputField input;
        /// <summary>
        /// Default limit, used when the config row is missing or empty.
        /// </summary>
        int charLimit = 9;
        /// <summary>
        /// Maps a pid string to a character limit string, with "0" as the fallback key.
        /// </summary>
        Dictionary<string, string> limitDic;
        /// <summary>
        /// Cost pair: index 0 is the item id and index 1 is the amount, both kept as strings and
        /// parsed on use.
        /// </summary>
        string[] needItem;

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.mainArea.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new RoleChangeNameComponent(Transform);
            input = component.nameBg_Input.GetComponent<InputField>();

            var limitNumCfg = DB.Get<SundryClientDB>(80);
            if (limitNumCfg != null && !string.IsNullOrEmpty(limitNumCfg.strintValue))
            {
                // Config format is entries joined by '|', each being key=value. For example,
                // "0=9|12=7" gives pid 12 a limit of 7 and every other pid 9. A repeated key keeps
                // its last value.
                string[] cfg = limitNumCfg.strintValue.ToLower().Split('|', StringSplitOptions.None);
                limitDic = new Dictionary<string, string>();
                for (int i = 0; i < cfg.Length; i++)
                {
                    string[] str = cfg[i].ToLower().Split('=', StringSplitOptions.None);
                    if (limitDic.TryGetValue(str[0], out var s))
                    {
                        limitDic[str[0]] = str[1];
                    }
                    else
                    {
                        limitDic.Add(str[0], str[1]);
                    }
                }
            }

            if (limitDic != null)
            {
                int pid = AOT.AppData.pid;
                if (limitDic.ContainsKey(pid.ToString()))
                {
                    charLimit = limitDic[pid.ToString()].ToInt();
                }
                else
                {
                    // A pid with no entry uses the "0" entry, so the config must contain it
                    // whenever the table is present.
                    charLimit = limitDic["0"].ToInt();
                }
            }

            // The cost is a single "itemId=amount" string; both parts are later parsed with
            // int.Parse.
            needItem = RoleUtils.SundryDb.RENAME_COST_item.ToString().Split("=", StringSplitOptions.None);

            InitEvent();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Clearing the input on hide means each reopening starts empty, with the placeholder
            // showing.
            input.text = string.Empty;
            GameObjectUtil.SetActive(component.holder.gameObject, true);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The limit is applied on each show, because it is only known after OnInited.
            input.characterLimit = charLimit;
            GameObjectUtil.SetActive(component.holder.gameObject, true);
            int hasNum = 0;
            if (ManagedSingleton<BagData>.Ins != null)
            {
                // If BagData is unavailable, hasNum stays 0 and the cost shows red unless the
                // amount is 0.
                hasNum = ManagedSingleton<BagData>.Ins.GetBagItemCount(int.Parse(needItem[0]));
                var itemInfo = ManagedSingleton<BagData>.Ins.GetItemBaseDB(int.Parse(needItem[0]));

                if (itemInfo != null)
                {
                    LoadTex2d(UIAssetDefine.AtLoadItem + itemInfo.icon, component.goldIcon.image);
                    component.goldIcon.OnClickEvent = () => OpenCurr(itemInfo.id);
                }
            }
            component.goldNum_Txt.text = needItem[1];
            // For example, a cost of 50 with 50 items owned shows black, and with 49 owned shows
            // red.
            component.goldNum_Txt.color = hasNum >= int.Parse(needItem[1]) ? Color.black : Color.red;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // The placeholder states the range 2 to charLimit. The same localized prefix is
            // checked in OnChangeName to catch placeholder text.
            component.holder.text = string.Format(AOT.Singleton<Lang>.Ins.Get("可输入2到{0}个字"),charLimit);
            component.title_Txt.text= AOT.Singleton<Lang>.Ins.Get("更改名称");
            component.changeBtn_Txt.text = AOT.Singleton<Lang>.Ins.Get("确认更改");
        }

        protected override void OnRegister()
        {
            // Watched before base.OnRegister and removed after base.OnUnRegister, so the server's
            // confirmation closes this pop-up.
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.RoleBase_ChangeName, OnChangeNameSuc);
            base.OnRegister();
        }

        private void InitEvent()
        {
            component.closeBtn.OnClickEvent = Close;
            component.changeNameBtn.OnClickEvent = OnChangeName;
            component.mask.OnClickEvent = Close;
            // onEndEdit brings the placeholder back when editing ends on an empty field.
            input.onEndEdit.AddListener(ClickUp);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.RoleBase_ChangeName, OnChangeNameSuc);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }

        private void OnChangeName()
        {
            // The filter replaces blocked words with '*', so any asterisk rejects the name.
            string txt = StringFilter.DoFilter(component.name_Txt.text);
            if (txt.IndexOf("*") != -1)
            {
                TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("名字含有屏蔽词，请重新输入"));
                return;
            }
            if (txt == GlobalModule.SelfData.Name)
            {
                TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("名字未更改"));
                return;
            }
            // Rejects text that still contains the placeholder prefix, treating it as no name
            // entered.
            if (txt.IndexOf(AOT.Singleton<Lang>.Ins.Get("可输入2到")) != -1)
            {
                TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("请输入名字"));
                return;
            }
            var item = int.Parse(needItem[0]);
            // The cost is checked before length, so a player without enough items sees the item
            // tip first.
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(item) < int.Parse(needItem[1]))
            {
                TipsUtils.OpenCommonItemLackTips(item, AOT.Singleton<Lang>.Ins.Get("{0}不足，无法更改"));
                return;
            }
            if (txt.Length < 2)
            {
                TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("输入的字数不足，请继续"));
                return;
            }
            if (txt.Length > charLimit)
            {
                TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("输入的字数超出长度"));
            }
            // Sent without waiting; success is reported through the RoleBase_ChangeName event
            // watched in OnRegister.
            BaseRequester<MiscRequester>.Ins.SendChangeRoleName(txt);
        }
        void OnInputFiledTxtClick()
        {
            // Focuses the field and hides the placeholder at once.
            input.ActivateInputField();
            GameObjectUtil.SetActive(component.holder.gameObject, false);
        }

        void OpenCurr(int prizeItemId)
        {
            TipsUtils.OpenCommonItemPop(prizeItemId);
        }

        private void OnChangeNameSuc()
        {
            Close();
        }

        void ClickUp(string text)
        {
            if (string.IsNullOrEmpty(input.text))
            {
                GameObjectUtil.SetActive(component.holder.gameObject, true);
            }
        }
        void Clickdown(string text)
        {
            GameObjectUtil.SetActive(component.holder.gameObject, false);
        }
    }
}
