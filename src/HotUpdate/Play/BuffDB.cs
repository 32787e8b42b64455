/*
 * Describes one buff row and works out its state flags while loading. Read takes fifteen fields
 * from the buffer in a fixed order and returns id. When Read assigns the effects string, the
 * effects setter parses it into States and sets IsTaunt and IsDeath by looking for BuffState.TAUNT
 * and BuffState.DEATH. The raw effects text is not kept, since its getter returns string.Empty, so
 * afterwards only the derived properties carry that data.
 */
using System;
using System.Collections.Generic;
using SuperScrollView;

namespace HotUpdate.Play
{
    public class BuffDB : IDB
    {
        public int[] States { get; private set; }
        public bool IsTaunt { get; private set; }
        public bool IsDeath { get; private set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            icon = buf.ReadUTFString();
            // Each flag is stored as one byte, and any nonzero byte reads as true.
            debuff = buf.ReadByte()!=0;
            superArmor = buf.ReadByte() != 0;
            hpFloatChar = buf.ReadUTFString();
            name = buf.ReadUTFString();
            desc = buf.ReadUTFString();
            duration = buf.ReadInt();
            // The effects setter runs here, in the middle of Read, so States, IsTaunt and IsDeath
            // are already set before the remaining fields are read.
            effects = buf.ReadUTFString();
            ani = buf.ReadUTFString();
            breakAni = buf.ReadInt();
            clip = buf.ReadUTFString();
            ATTR_attack_speed = buf.ReadInt();
            cardFrame = buf.ReadByte() != 0;
            cd = buf.ReadUTFString();
            return id;
        }
        /// <summary>
        /// buffId
        /// </summary>
        public int id{get;set;}
        /// <summary>
        /// 名字
        /// </summary>
        public string name{get;set;}
        /// <summary>
        /// 图标
        /// </summary>
        public string icon{get;set;}
        /// <summary>
        /// 效果
        /// </summary>
        public string effects
        {
            get => string.Empty;
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    List<int> dealStateList = new();
                    // Segments are separated by '_', and each segment has the form number=value.
                    string[] states = value.Split('_');
                    for (int i = 0; i < states.Length; i++)
                    {
                        // Empty segments, such as those from a doubled or trailing '_', are
                        // skipped.
                        if (!string.IsNullOrEmpty(states[i]))
                        {
                            // Only the number before the first '=' is kept. For "3=10_5=2" the
                            // list becomes 3 then 5. Duplicates are kept, and a non-numeric part
                            // makes int.Parse throw.
                            var array = states[i].Split('=');
                            //解析，处理
                            dealStateList.Add(int.Parse(array[0]));
                        }
                    }

                    // If the text is null, empty or has only empty segments, States, IsTaunt and
                    // IsDeath keep the values they had before.
                    if (dealStateList.Count > 0)
                    {
                        States = dealStateList.ToArray();
                        IsTaunt = dealStateList.Contains(BuffState.TAUNT);
                        IsDeath = dealStateList.Contains(BuffState.DEATH);
                    }
                }
            }
        }
        /// <summary>
        /// 动作
        /// </summary>
        public string ani{get;set;}
        /// <summary>
        /// 打断动作
        /// </summary>
        public int breakAni{get;set;}
        /// <summary>
        /// 是debuff吗?
        /// </summary>
        public bool debuff{get;set;}
        /// <summary>
        /// 描述
        /// </summary>
        public string desc{get;set;}
        /// <summary>
        /// buff持续时间
        /// </summary>
        public int duration{get;set;}
        public bool superArmor{get;set;}
        /// <summary>
        /// 裁剪器
        /// </summary>
        public string clip{get;set;}
        public bool cardFrame{get;set;}
        public string cd{get;set;}
        /// <summary>
        /// 减速属性,减速 speed{0} * attack_speed  /10000，属性保持int之间转换（魔数不会被误修改）
        /// </summary>
        public int ATTR_attack_speed{get;set;}
        /// <summary>
        /// 飘字内容
        /// </summary>
        public string hpFloatChar{get;set;}
    }
}
