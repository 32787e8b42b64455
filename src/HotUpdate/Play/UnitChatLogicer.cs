/*
 * Shows one chat bubble at a time above a nearby NPC or monster. The text comes from a chat table
 * row; one part is chosen, localized, wrapped and placed on a shared bubble prefab that is loaded
 * once. Ambient chat picks a random part each time and, after the display time, waits the unit's
 * chat frequency before speaking again. Scripted chat steps through its parts in order and ends
 * after the last one. The timers and the asset handle are shared, so Clear must run to stop a
 * cycle and release the prefab.
 */
using AOT;
using HotUpdate.Asset;
using HotUpdate.Event;
using TMPro;
using UnityEngine;

namespace HotUpdate.Play
{
    public class UnitChatLogicer : Singleton<UnitChatLogicer>
    {
        /// <summary>
        /// Maximum distance from the player's own unit at which a unit may chat.
        /// </summary>
        public const float DISTANCE = 10f;
        /// <summary>
        /// Seconds a line stays up when the chat row has no positive duration.
        /// </summary>
        public const float TXT_DEFAULT_SHOW_TIME = 10f;
        UnityEngine.GameObject go;
        SpriteRenderer chat_bg_img;
        TextMeshPro chat_txt;
        /// <summary>
        /// Unit whose bubble is on screen; set while the display timer runs.
        /// </summary>
        UnitData showingUnit;
        /// <summary>
        /// Unit whose lines are loaded; ClearData resets it.
        /// </summary>
        UnitData unit;
        string[] chats;
        string[] voices;
        int chatIndex;
        /// <summary>
        /// 0 picks a random line each time; 1 steps through the lines in order.
        /// </summary>
        int showType = 0;
        bool isFrequencyTimer;
        float showTime;
        int ser = -1;
        /// <summary>
        /// Seconds between ambient lines, taken from the unit's table row; a value of 0 becomes 30.
        /// </summary>
        float frequency = 30f;

        /// <summary>
        /// 单位主动说话 随机参悟说话间隔
        /// </summary>
        public void Chat(UnitData unit)
        {
            // Repeated calls for the unit already chatting are ignored, so its timers are not
            // restarted.
            if (this.unit == unit)
            {
                return;
            }

            if (!IsValid(unit))
            {
                return;
            }

            int chatID = 0;
            if (unit.Type == UnitType.Npc)
            {
                chatID = (unit as NpcData).Db.chat;
                frequency = (unit as NpcData).Db.chatFrequency;
            }
            else if (unit.Type == UnitType.Monster)
            {
                chatID = (unit as MonsterData).Db.chat;
                frequency = (unit as MonsterData).Db.chatFreq;
            }

            if (frequency == 0f)
            {
                frequency = 30f;
            }

            if (chatID <= 0)
            {
                return;
            }

            var chatAux = DB.Get<ChatDB>(chatID);
            if (chatAux == null || string.IsNullOrEmpty(chatAux.txt))
            {
                return;
            }

            // Ambient lines are separated by '$' and scripted ones by '#'; for example, "a$b"
            // gives two lines.
            chats = chatAux.txt.Split('$');
            voices = chatAux.voice.Split('$');
            showType = 0;
            showTime = chatAux.duration > 0 ? chatAux.duration : TXT_DEFAULT_SHOW_TIME;

            this.unit = unit;
            // While another bubble is showing, only the data switches. The running show timer then
            // starts the frequency timer, which shows the new unit's lines.
            if (showingUnit != null)
            {
                return;
            }

            if (isFrequencyTimer)
            {
                isFrequencyTimer = false;
                Timer.Clear(OnFrequencyTimer);
            }

            // The prefab is loaded once and the instance is reused afterwards; a failed load
            // clears the data.
            if (ser == -1)
            {
                ser = Singleton<AssetModule>.Ins.LoadAsync<UnityEngine.GameObject>("UI/Fight/ChatItemBar.prefab",
                (int id, GameObject asset) =>
                {
                    if (asset != null)
                    {
                        go = UnityEngine.Object.Instantiate(asset);
                        FindComponent();
                        Show();
                    }
                    else
                    {
                        ClearData();
                    }
                });
            }
            else if (go != null)
            {
                Show();
            }
        }

        /// <summary>
        /// 说文艺语句
        /// </summary>
        public void Chat(UnitData unit, int id, int type)
        {
            // 必须检查是否有效
            if (!IsValid(unit))
            {
                return;
            }

            // Scripted chat only uses rows of type 0.
            var chatAux = DB.Get<ChatDB>(id);
            if (chatAux == null || chatAux.type != 0 || string.IsNullOrEmpty(chatAux.txt))
            {
                return;
            }

            // Clear stops any bubble and timers and releases the prefab handle, so the bubble
            // prefab is loaded again below.
            Clear();

            chats = chatAux.txt.Split('#');
            voices = chatAux.voice.Split('#');
            showType = type == 0 ? 0 : 1;
            showTime = chatAux.duration > 0 ? chatAux.duration : TXT_DEFAULT_SHOW_TIME;
            // Starts at -1 so the first Show increments it to index 0.
            chatIndex = -1;
            this.unit = unit;
            if (ser == -1)
            {
                ser = Singleton<AssetModule>.Ins.LoadAsync<UnityEngine.GameObject>("UI/Fight/ChatItemBar.prefab",
                (int sid, GameObject asset) =>
                {
                    if (asset != null)
                    {
                        go = UnityEngine.Object.Instantiate(asset);
                        FindComponent();
                        // Validity is checked again because the unit may have moved away or been
                        // recycled during the load.
                        if (IsValid(unit))
                        {
                            Show();
                        }
                        else
                        {
                            ClearData();
                        }
                    }
                });
            }
            else if (go)
            {
                Show();
            }
        }

        public void Clear()
        {
            if (showingUnit != null)
            {
                showingUnit.Unit?.HeadInfo?.ClearChat();
                showingUnit = null;
                Timer.Clear(OnShowTimeArrivaled);
            }

            if (isFrequencyTimer)
            {
                isFrequencyTimer = false;
                Timer.Clear(OnFrequencyTimer);
            }

            // After release the handle is -1, so the next Chat loads the prefab again.
            if (ser > -1)
            {
                Singleton<AssetModule>.Ins.Release(ser);
                ser = -1;
            }
            ClearData();
        }

        private void ClearData()
        {
            chats = null;
            voices = null;
            unit = null;
        }

        private void FindComponent()
        {
            chat_bg_img = go.transform.Find("chat_bg_img").GetComponent<SpriteRenderer>();
            chat_txt = go.transform.Find("chat_txt").GetComponent<TextMeshPro>();
        }

        // 某些情况下此方法会多次触发
        private void Show()
        {
            if (!IsValid(unit))
            {
                ClearData();
                return;
            }

            if (showType == 0)
            {
                // Random.Range with int arguments excludes the upper bound; three lines, for
                // example, pick 0, 1 or 2.
                chatIndex = chats.Length > 1 ? UnityEngine.Random.Range(0, chats.Length) : 0;
            }
            else
            {
                // Each show advances one line. The Show after the last line clears the data, so no
                // further timer restarts the cycle.
                chatIndex++;
                if (chatIndex >= chats.Length)
                {
                    ClearData();
                    return;
                }
            }

            if (unit.Unit.HeadInfo == null)
            {
                // A monster without head info is asked to create one; other unit types give up.
                if (unit.Type != UnitType.Monster)
                {
                    ClearData();
                    return;
                }
                (unit as MonsterData).ShowHeadInfo();
            }
            string value = Singleton<Lang>.Ins.DBGet(chats[chatIndex]);
            // If the localized result is Chinese, the raw table text is used instead; Korean text
            // has its spaces removed.
            if (value.IsChinese())
            {
                value = chats[chatIndex];
            }
            else if (value.IsKorean())
            {
                value = value.Replace(" ", "");
            }

            if (string.IsNullOrEmpty(value) || unit.Unit.HeadInfo == null)
            {
                ClearData();
                return;
            }

            // The background is sized after the text is set, because sizing reads the text's
            // preferred size.
            chat_txt.text = LineFormat(value);
            SetChatBgImg();
            unit.Unit.HeadInfo.ShowChat(go);
            if (voices != null && voices.Length > chatIndex && !string.IsNullOrEmpty(voices[chatIndex]))
            {
                ManagedSingleton<AudioModule>.Ins.PlayFixedSound(voices[chatIndex]);
            }
            showingUnit = unit;
            // After showTime seconds the bubble is cleared and, if a unit is still set, the
            // frequency timer starts.
            Timer.Once(showTime, OnShowTimeArrivaled);
        }

        private void OnShowTimeArrivaled()
        {
            showingUnit?.Unit?.HeadInfo?.ClearChat();
            showingUnit = null;
            if (unit != null) // 检验单位对象Null
            {
                isFrequencyTimer = true;
                Timer.Once(frequency, OnFrequencyTimer);
            }
        }

        /// <summary>
        /// 说话间隔计时器完成
        /// </summary>
        private void OnFrequencyTimer()
        {
            isFrequencyTimer = false;
            Show();
        }

        private bool IsValid(UnitData unit)
        {
            // A unit can chat only when all of these hold: the player's own data is focused, the
            // unit is active and not recycled, it is within DISTANCE of the player, and the main
            // camera is usable.
            if (!GlobalModule.SelfData.Focused
                || !unit.Actived
                || unit.Unit == null // 单位已经被回收了
                || Vector3.Distance(unit.Unit.Body.Position3D, GlobalModule.SelfData.Unit.Body.Position3D) > DISTANCE
                || !Singleton<CameraManager>.Ins.MainCameraEffective)
            {
                return false;
            }
            if (unit.Unit.HeadInfo == null)
            {
                // Without head info, only monsters whose row headInfoShowType is not 2 qualify,
                // since Show can create head info for them.
                return unit.Type == UnitType.Monster && (unit as MonsterData).Db != null && (unit as MonsterData).Db.headInfoShowType != 2;
            }
            return unit.Unit.HeadInfo.Active;
        }

        /// <summary>
        /// 设置聊天背景宽高
        /// </summary>
        private void SetChatBgImg()
        {
            var size = chat_bg_img.size;
            // Adds 0.2 units of padding on each axis around the text.
            size.x = chat_txt.preferredWidth + 0.2f;
            size.y = chat_txt.preferredHeight + 0.2f;
            chat_bg_img.size = size;
        }

        /// <summary>
        /// 格式化聊天
        /// </summary>
        string LineFormat(string value)
        {
            value = value.Trim();
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            int count = 0;
            int start = -1;

            // Chinese text breaks every 20 characters, and the (i - 1) offset skips the newlines
            // already inserted. For example, 45 characters get breaks at 20 and 41, giving lines
            // of 20, 20 and 5. A length that is a multiple of 20 ends with a newline.
            if (value.IsChinese())
            {
                // 所有行一起处理
                count = value.Length / 20;
                if (count > 0)
                {
                    for (int i = 1; i <= count; i++)
                    {
                        value = value.Insert(i * 20 + (i - 1), "\n");
                    }
                }
                return value;
            }

            int length = 0;
            string line = string.Empty;
            for (int i = 0; i < value.Length; i++)
            {
                if (start == -1)
                {
                    start = i;
                }
                length++;
                if (value[i] == ' ')
                {
                    // Other text breaks at the first space once a segment reaches 40 characters,
                    // counting that space. Words are never split, so lines can run past 40, and
                    // the remainder is appended after the loop.
                    if (length >= 40)
                    {
                        line += value.Substring(start, length) + "\n";
                        length = 0;
                        start = -1;
                    }
                }
            }
            if (start != -1)
            {
                line += value.Substring(start, value.Length - start);
            }
            return line;
        }
    }
}
