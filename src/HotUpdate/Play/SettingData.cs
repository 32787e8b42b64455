/*
 * Keeps the player's client settings as an int-keyed map of boxed values, loads the map from a
 * ClientsimpleProto and packs it back into one for saving. InitSettingData runs once per session.
 * It either decodes the proto with AnalyseSetting or, when the proto has no string part, writes
 * starting values, and then pushes audio, frame rate, shadow and display flags to other modules.
 * Writes go through DoSet, which raises the changed flag and applies some values to the engine at
 * once. SaveSetting sends the packed proto only while that flag is up, and Clean empties
 * everything so a later InitSettingData can load again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SettingData : DataSingleton<SettingData>
    {
        /// <summary>
        /// Raised by writes, by the fallback to starting values and by OnSaveData. SaveSetting
        /// lowers it just before sending.
        /// </summary>
        private bool changed = false;
        /// <summary>
        /// Set by InitSettingData. Until then every Set and SaveSetting call is dropped, and once
        /// set it stops a second load from adding duplicate keys.
        /// </summary>
        private bool inited = false;
        
        
        /// <summary>
        /// The packing code uses this key layout: 0-31 one-bit flags, 32-47 two-bit values, 50-99
        /// plain ints, 100-105 int arrays, and 200 upward strings. Values are boxed ints, floats,
        /// int arrays or strings.
        /// </summary>
        private Dictionary<int, object> setting = new Dictionary<int, object>();


        //读取玩家设置
        private bool AnalyseSetting(Proto.ClientsimpleProto proto)
        {
            // An empty string part counts as no saved settings, and the caller then writes
            // starting values. Otherwise IntValue must hold at least the two packed words, and the
            // map must be empty, because Add throws on a key already present.
            if (string.IsNullOrEmpty(proto.StrValue))
            {
                return false;
            }
            int tmepVle = proto.IntValue[0];
            // Word 0 unpacks into keys 0-31, one bit each. A word of 5 (binary 101) gives keys 0
            // and 2 the value 1 and every other flag 0.
            for (int i = 0; i < 32; i++)
            {
                setting.Add(i, (tmepVle >> i) & 1);
            }
            tmepVle = proto.IntValue[1];
            // Word 1 unpacks into keys 32-47, two bits each. A word of 13 (binary 1101) gives key
            // 32 the value 1, key 33 the value 3, and the higher keys 0.
            for (int i = 0; i < 16; i++)
            {
                setting.Add(32 + i, (tmepVle >> (i * 2)) & 3);
            }
            // The remaining words map one to one onto keys from 50. IntValue [x, y, 7, 9] gives
            // key 50 = 7 and key 51 = 9.
            for (int i = 2;i < proto.IntValue.Count; i++)
            {
                setting.Add((i-2) + 50, proto.IntValue[i]);
            }

            int[] arry = null;
            // Each repeated proto list is copied into a new int[], so the map does not share the
            // proto's list. A null list leaves its key absent.
            if (proto.SystemOpened != null)
            {
                arry = new int[proto.SystemOpened.Count];
                proto.SystemOpened.CopyTo(arry, 0);
                setting.Add((int)SettingType.SystemOpened, arry);
            }
            if (proto.DrugSet != null)
            {
                arry = new int[proto.DrugSet.Count];
                proto.DrugSet.CopyTo(arry, 0);
                setting.Add((int)SettingType.DrugSet, arry);
            }
            if (proto.Guide != null)
            {
                arry = new int[proto.Guide.Count];
                proto.Guide.CopyTo(arry, 0);
                setting.Add((int)SettingType.Guide, arry);
            }
            if (proto.RedpointSetting != null)
            {
                arry = new int[proto.RedpointSetting.Count];
                proto.RedpointSetting.CopyTo(arry, 0);
                setting.Add((int)SettingType.RedpointSetting, arry);
            }
            if (proto.KeyCodeKeys != null)
            {
                arry = new int[proto.KeyCodeKeys.Count];
                proto.KeyCodeKeys.CopyTo(arry, 0);
                setting.Add((int)SettingType.KeyCodeKeys, arry);
            }
            if (proto.KeyCodeValues != null)
            {
                arry = new int[proto.KeyCodeValues.Count];
                proto.KeyCodeValues.CopyTo(arry, 0);
                setting.Add((int)SettingType.KeyCodeValues, arry);
            }
            
            // The string part is split on '|' and stored from key 200 in order, so "a|b" gives key
            // 200 = "a" and key 201 = "b". An empty piece between two separators still takes a
            // key.
            string[] strArray = proto.StrValue.Split('|');
            int L = strArray.Length;
            for (int i = 0; i < L; i++)
            {
                setting.Add(200+i,strArray[i]);
            }
            return true;
        }



        //生成存储proto
        private Proto.ClientsimpleProto GetSettingValue()
        {
            // Builds a new proto on every save by walking the whole map once and routing each
            // entry by its key range. This is the inverse of the layout AnalyseSetting reads.
            Proto.ClientsimpleProto proto = new Proto.ClientsimpleProto();
            int intV = 0;
            int intX = 0;
            List<int> intList = new List<int>();
            List<int> strList = new List<int>();
            int k;
            object m;
            int[] v;
            int i;
            int L;
            Dictionary<int, object>.Enumerator enumerator = setting.GetEnumerator();
            while (enumerator.MoveNext())
            {
                k = enumerator.Current.Key;
                m = enumerator.Current.Value;
                if (k < 32)
                {
                    // A flag sets its bit only when its value is exactly 1. With key 0 = 1 and key
                    // 3 = 1, the word becomes 1 | 8 = 9.
                    if ((int)m == 1)
                        intV |= 1 << k;
                }
                else if (k < 48)
                {
                    // Two-bit values are shifted in without masking, so they must lie in 0-3. Key
                    // 34 = 3 adds 3 << 4 = 48 to word 1.
                    intX |= ((int)m) << ((k - 32) * 2);
                }
                else if (k < 100)//50～90以上
                {
                    // Keys 48 and 49 fall into this branch too, but the plain ints are written from
                    // key 50, so they are not saved.
                    intList.Add(k);
                }
                else if (k == 100 && m != null)
                {
                    // Array keys copy their elements into the matching proto list. A null value
                    // adds nothing, so that list stays empty.
                    v = m as int[];
                    i = 0;
                    L = v.Length;
                    for ( ;i< L;i++)
                    {
                        proto.SystemOpened.Add(v[i]);
                    }
                }
                else if (k == 101 && m != null)
                {
                    v = m as int[];
                    i = 0;
                    L = v.Length;
                    for (; i < L; i++)
                    {
                        proto.DrugSet.Add(v[i]);
                    }
                }
                else if (k == 102 && m != null)
                {
                    v = m as int[];
                    i = 0;
                    L = v.Length;
                    for (; i < L; i++)
                    {
                        proto.Guide.Add(v[i]);
                    }
                }
                else if (k == 103 && m != null)
                {
                    v = m as int[];
                    i = 0;
                    L = v.Length;
                    for (; i < L; i++)
                    {
                        proto.RedpointSetting.Add(v[i]);
                    }
                }
                else if (k == 104 && m != null)
                {
                    v = m as int[];
                    i = 0;
                    L = v.Length;
                    for (; i < L; i++)
                    {
                        proto.KeyCodeKeys.Add(v[i]);
                    }
                }
                else if (k == 105 && m != null)
                {
                    v = m as int[];
                    i = 0;
                    L = v.Length;
                    for (; i < L; i++)
                    {
                        proto.KeyCodeValues.Add(v[i]);
                    }
                }
                else if (k >= 200)
                {
                    // String keys are only collected here and joined after the loop, because
                    // dictionary enumeration order is not key order.
                    strList.Add(k);
                }
            }
            enumerator.Dispose();
            // The two packed words are added first, so the loader finds them at IntValue[0] and
            // IntValue[1].
            proto.IntValue.Add(intV);
            proto.IntValue.Add(intX);
            // The plain ints are written in key order, every key from 50 to the highest one held
            // (a key not held as its default), so that loading can give them back by position.
            intList.Sort();
            // With keys 50 and 53 held, four values are written for keys 50, 51, 52 and 53, and 51
            // and 52 come from GetInt's default table or 0.
            i = 50;
            L = intList.Count > 0 ? intList[intList.Count - 1] + 1 : 50;
            for (; i < L;i++)
            {
                proto.IntValue.Add(GetInt((SettingType)i));
            }
            strList.Sort();
            // Strings are joined in key order with '|' between them and none after the last, so
            // 200 = "a" and 201 = "b" give "a|b". A string that itself holds '|' splits into extra
            // keys on the next load.
            string str = string.Empty;
            i = 0;
            L = strList.Count-1;
            for (; i <L; i++)
            {
                str += setting[strList[i]] + "|";
            }
            str += setting[strList[strList.Count - 1]];
            proto.StrValue = str;
            return proto;
        }


        public override void Initialize()
        {
            base.Initialize();
            // Only the language list is cached here. The settings stay unloaded until
            // InitSettingData runs.
            LanguageList = AOT.Singleton<Lang>.Ins.languages;
        }
        public override void Clean()
        {
            base.Clean();
            // Clearing the map and inited lets the next InitSettingData load from scratch. Changes
            // not yet sent are dropped, not saved.
            setting.Clear();
            changed = false;
            inited = false;
        }

        public void InitSettingData(Proto.ClientsimpleProto proto)
        {
            // Only the first call per session has any effect, and later protos are ignored until
            // Clean runs.
            if(inited)
            {
                return;
            }
            // inited is raised before loading so that the Set calls in the fallback branch below
            // pass their own inited check.
            inited = true;
            
            if (!AnalyseSetting(proto))
            {
                // Raising changed makes the next SaveSetting send these starting values even if
                // nothing else is written.
                changed = true;
                Set(SettingType.Vibrate, 1);
                Set(SettingType.GamepPush, 1);
                
                //角色头上标题
                Set(SettingType.Title, 1);
                Set(SettingType.SelfName, 0);
                    
                Set(SettingType.Hurt, 1);
                Set(SettingType.TeammatesAni, 1);

                Set(SettingType.AutoUseHp, 1);
                Set(SettingType.AutoBuyHp, 0);
                Set(SettingType.Effects, 0);
              
                Set(SettingType.Sawtooth, 1);
                Set(SettingType.AutoSave, 1);
                Set(SettingType.Watched, 1);
                Set(SettingType.EquipResolveJie, 0);
                
                //跟玩家画面精细度相关，若为-1，说明需要自动获取
                Set(SettingType.Picture, -1);
                
                Set(SettingType.EquipResolveQua, 0);
                Set(SettingType.ClimbLeaderSet, -1);

                Set(SettingType.SystemOpened, null);
                Set(SettingType.DrugSet, null);
                Set(SettingType.Guide, null);
                Set(SettingType.RedpointSetting, null);

                Set(SettingType.Volume, 0.6f);
                Set(SettingType.BgMusic, 1);
                Set(SettingType.GameSound, 1);
                Set(SettingType.GameVoice, 1);

                Set(SettingType.AutoUseHpSlider, 0.6f);

                Set(SettingType.Language, 0);
            }
            //音频设置初始化
            ManagedSingleton<AudioModule>.Ins.SetAudioVolume(
                GetFloat(SettingType.Volume));
            //是否开启背景音乐
            ManagedSingleton<AudioModule>.Ins.MusicOn = GetInt(SettingType.BgMusic) == 1;
            //是否开启游戏音效
            ManagedSingleton<AudioModule>.Ins.SoundOn = GetInt(SettingType.GameSound) == 1;
            //是否开语音
            ManagedSingleton<AudioModule>.Ins.VoiceOn = GetInt(SettingType.GameVoice) == 1;

            //取出画面精细度等级参数
            int picValue = GetInt(SettingType.Picture);
            // A value of -1 means no picture grade is stored. The current or default values of the
            // seven picture settings are then read back with GetInt and written through Set, so
            // DoSet can apply FPS and Shadow to the engine.
            if (picValue == -1)
            {
                Set(SettingType.Picture, picValue);
                //可根据picValue取出对应的配置等级
                int[] dataArray = GetDefaultPictureSetting(picValue);
                Set(SettingType.Quality, dataArray[0]);
                Set(SettingType.Resolution, dataArray[1]);
                Set(SettingType.People, dataArray[2]);
                Set(SettingType.Shadow, dataArray[3]);
                Set(SettingType.FPS, dataArray[4]);
                Set(SettingType.Sawtooth, dataArray[5]);
                Set(SettingType.Effects, dataArray[6]);
                if (picValue == 0)
                {
                    //屏蔽伤害跳字
                    Set(SettingType.Hurt, 0);
                    //角色动作
                    Set(SettingType.TeammatesAni, 0);
                }
            }
            else
            {
                // Values loaded by AnalyseSetting bypass DoSet, so frame rate, sawtooth and shadow
                // are applied here instead.
                ValidateFPS(GetInt(SettingType.FPS));
                ValidateSawtooth(GetInt(SettingType.Sawtooth));
                ValidateShadow(GetInt(SettingType.Shadow));
            }
            
            // ActiveManager is initialized after the picture branch, so it sees the Shadow, Hurt
            // and TeammatesAni values that branch may have written.
            ActiveManager.Ins.Initialize(
                GetInt(SettingType.Shadow) > 0, 
                GetInt(SettingType.Hurt) == 1,
                GetInt(SettingType.TeammatesAni) == 1,
                GetInt(SettingType.Title) == 1,
                GetInt(SettingType.People),
                GetInt(SettingType.SelfName)==1);

            ManagedSingleton<LowOnHookModule>.Ins.IsOpenLowOnHook();
        }
        

        /// <summary>
        /// Every Set overload drops the write before InitSettingData. With save = true, the whole
        /// map is sent right after the write.
        /// </summary>
        public void Set(SettingType type, int value, bool save = false)
        {
            if (!inited)
            {
                return;
            }
            DoSet(type, value, save);
        }
        public void Set(SettingType type, int[] values, bool save = false)
        {
            if (!inited)
            {
                return;
            }
            DoSet(type, values, save);
        }

        public void Set(SettingType type, float value, bool save = false)
        {
            if (!inited)
            {
                return;
            }
            DoSet(type, value, save);
        }

        /// <summary>
        /// Stores or adds the boxed value and raises changed, then applies FPS, Sawtooth, Shadow or
        /// Language. The check reads the class-wide flag, so it also runs when earlier changes are
        /// still unsent. Those four types must be set through the int overload, because the value
        /// is unboxed as int.
        /// </summary>
        private void DoSet(SettingType type, object val, bool save = false)
        {
            int k = (int)type;
            if (setting.TryGetValue(k, out var v))
            {
                if (v != val)
                {
                    setting[k] = val;
                    changed = true;
                }
            }
            else
            {
                changed = true;
                setting.Add(k, val);
            }
            if (changed)
            {
                switch (type)
                {
                    case SettingType.FPS:
                        ValidateFPS((int)val);
                        break;
                    case SettingType.Sawtooth:
                        ValidateSawtooth((int)val);
                        break;
                    case SettingType.Shadow:
                        ValidateShadow((int)val);
                        break;
                    case SettingType.Language:
                        ValidateLanguage((int)val);
                        break;
                    default:
                        break;
                }
            }

            if (save)
            {
                SaveSetting();
            }

        }

        /// <summary>
        /// Looks first in the map, then in the default table, then returns 0, so an unstored
        /// Quality reads as 2. A stored value must be a boxed int, since a float or an array fails
        /// the cast.
        /// </summary>
        public int GetInt(SettingType type)
        {
            if (setting.TryGetValue((int)type, out var v))
            {
                return (int)v;
            }
            object temp = GetDefaultSettingByType(type);
            if (temp != null)
            {
                return (int)temp;
            }
            return 0;
        }
        /// <summary>
        /// Returns null both when the key is missing and when its value is not an int[], such as
        /// the null starting values.
        /// </summary>
        public int[] GetIntArray(SettingType type)
        {
            if (setting.TryGetValue((int)type, out var v))
            {
                return v as int[];
            }
            return null;
        }
        /// <summary>
        /// Convert.ToSingle accepts a stored int or float, so both 0.6f and 1 read back correctly.
        /// A missing key gives 0 without consulting the default table.
        /// </summary>
        public float GetFloat(SettingType type)
        {
            if (setting.TryGetValue((int)type, out var v))
            {
                return Convert.ToSingle(v);
            }
            return 0;
       }

        /// <summary>
        /// Checks only the map, so a type answered by the default table still counts as absent.
        /// </summary>
        public bool HasKey(SettingType type)
        {
            if (setting.TryGetValue((int)type, out var v))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Forces a send even when nothing was written since the last save. Before InitSettingData
        /// the call is still dropped.
        /// </summary>
        public void OnSaveData()
        {
            changed = true;
            SaveSetting();
        }
        public void SaveSetting()
        {
            if(!inited)
            {
                return;
            }
            if(changed)
            {
                changed = false;
                BaseRequester<MiscRequester>.Ins.SaveClientSetting(GetSettingValue());
            }
        }

        /// <summary>
        /// Built on the first GetInt miss and rebuilt whenever it is empty. It only answers GetInt
        /// for types the map lacks and is never copied into the map or sent.
        /// </summary>
        private Dictionary<int, object> defaultSetting;
        private object GetDefaultSettingByType(SettingType type)
        {
            if (defaultSetting == null || defaultSetting.Count <= 0)
            {
                defaultSetting = new Dictionary<int, object>();
                defaultSetting.Add((int)SettingType.Sawtooth, 1);
                defaultSetting.Add((int)SettingType.AutoSave, 1);
                defaultSetting.Add((int)SettingType.Watched, 1);
                defaultSetting.Add((int)SettingType.EquipResolveJie, 0);
                defaultSetting.Add((int)SettingType.AutoUseHp, 1);
                defaultSetting.Add((int)SettingType.AutoBuyHp, 1);
                defaultSetting.Add((int)SettingType.Effects, 1);
                defaultSetting.Add((int)SettingType.FPS, 0);
                defaultSetting.Add((int)SettingType.EquipResolveQua, 0);
                defaultSetting.Add((int)SettingType.Vibrate, 1);
                defaultSetting.Add((int)SettingType.GamepPush, 1);
                defaultSetting.Add((int)SettingType.Title, 1);
                defaultSetting.Add((int)SettingType.Quality, 2);
                defaultSetting.Add((int)SettingType.Resolution, 2);
                defaultSetting.Add((int)SettingType.Shadow, 1);
                defaultSetting.Add((int)SettingType.ClimbLeaderSet, 0);
                defaultSetting.Add((int)SettingType.Picture, -1);
                // Raw key 52 lies in the plain-int range, so GetSettingValue writes 0 for it when
                // a higher plain key is held and 52 is not.
                defaultSetting[52] = 0;
                defaultSetting.Add((int)SettingType.SystemOpened, null);
                defaultSetting.Add((int)SettingType.DrugSet, null);
                defaultSetting.Add((int)SettingType.Guide, null);
                defaultSetting.Add((int)SettingType.RedpointSetting, null);
                defaultSetting.Add((int)SettingType.Volume, 0.6f);
                defaultSetting.Add((int)SettingType.BgMusic, 1);
                defaultSetting.Add((int)SettingType.GameSound, 1);
                defaultSetting.Add((int)SettingType.GameVoice, 1);
                defaultSetting.Add((int)SettingType.AutoUseHpSlider, 0.6f);
                defaultSetting.Add((int)SettingType.Language, 0);
            }
            if (defaultSetting.TryGetValue((int)type, out var v))
            {
                return v;
            }
            return null;
        }

        //画面细节
        public int[] GetDefaultPictureSetting(int grade)
        {
            // Grades 0-3 return fixed arrays, from lowest to highest. Any other grade returns the
            // current seven values in the order Quality, Resolution, People, Shadow, FPS,
            // Sawtooth, Effects, which is the order InitSettingData reads them.
            if (grade == 0)//低
            {
                return new int[] { 0, 0, 0, 0, 1, 0 };
            }
            else if (grade == 1)//中
            {
                return new int[] { 1, 1, 2, 1, 1, 0 };
            }
            else if (grade == 2)//高
            {
                return new int[] { 2, 2, 2, 1, 1, 1 };
            }
            else if (grade==3)//极致
            {
                return new int[] { 3, 3, 3, 2, 1, 1 };
            }
            return new int[] 
            {
                GetInt(SettingType.Quality),
                GetInt(SettingType.Resolution),
                GetInt(SettingType.People),
                GetInt(SettingType.Shadow),
                GetInt(SettingType.FPS),
                GetInt(SettingType.Sawtooth),
                GetInt(SettingType.Effects)
            };
        }

        private void ValidateFPS(int value)
        {
            // A value of 0 gives 30 frames per second and any other value gives 60.
            // targetFrameRate is application-wide.
            Application.targetFrameRate = value == 0 ? 30 : 60;
        }

        private void ValidateResolution(int value)
        {
            switch (value)
            {
                case 0:
                    ResolutionQuality.ResolutionModel = 0.822f;
                    break;
                case 1:
                    ResolutionQuality.ResolutionModel = 1f;
                    break;
                case 2:
                    ResolutionQuality.ResolutionModel = 1.245f;
                    break;
                case 3:
                    ResolutionQuality.ResolutionModel = 1.405f;
                    break;
            }
        }
        private void ValidateShadow(int value)
        {
            SYShadowQuality.Level = value;
        }
        private void ValidateSawtooth(int value)
        {
        }

        public List<string> LanguageList;

        private void ValidateLanguage(int value)
        {
        }

    }
}
