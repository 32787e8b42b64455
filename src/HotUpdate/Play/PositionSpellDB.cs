/*
 * Reads a position-targeted spell row with type code 3, using general cast data and info objects.
 * The delay string becomes the per-hit Delay array in seconds, sets TickTimes, and sets both
 * initialDelay and warnTime. The skill counts as multi-target only when there is more than one
 * hit. The cast range from the table is converted when set, and the getter falls back to
 * perfectRange when it is not positive.
 */
using System;

namespace HotUpdate.Play
{
    public class PositionSpellDB : SpellBaseDB
    {
        public override int Type => 3;
        public override int CastDataType => 1;
        public override int CastInfoType => 1;

        /// <summary>
        /// True only when the delay string had two or more entries, because only that setter
        /// changes TickTimes in this class.
        /// </summary>
        public override bool IsManyHurtSkill => TickTimes > 1;

        /// <summary>
        /// Holds the converted range (table value / 50 * 0.9), not the raw table value.
        /// </summary>
        public float OriginalCastRange { get; private set; }

        /// <summary>
        /// "100=400" gives Delay {0.1, 0.4}, TickTimes 2 and initialDelay 0.1. An empty string sets
        /// initialDelay to 0 and leaves Delay and TickTimes unchanged.
        /// </summary>
        public string delay
        {
            get { return string.Empty; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    initialDelay = 0;
                }
                else
                {
                    var tmpStrs = value.ToIntArr('=');
                    Delay = new float[tmpStrs.Length];
                    for (int i = 0; i < tmpStrs.Length; i++)
                    {
                        Delay[i] = tmpStrs[i] / 1000f;
                    }

                    TickTimes = tmpStrs.Length;
                    initialDelay = Delay[0];
                }

                // This runs after either branch, so warnTime copies whatever initialDelay now
                // reports.
                warnTime = initialDelay;
            }
        }

        /// <summary>
        /// 每一段技能伤害的延迟
        /// </summary>
        public float[] Delay { get; set; }

        public override float castRange
        {
            get
            {
                // A stored value of 0 falls back to perfectRange; a table value of 150 was stored
                // as 150 / 50 * 0.9 = 2.7.
                return OriginalCastRange > 0 ? OriginalCastRange : perfectRange;
            }
            set
            {
                OriginalCastRange = value / 50f * 0.9f;
            }
        }

        public override BaseCastData CreateCastData()
        {
            return new GeneralCastData();
        }

        public override CastInfo CreateCastInfo()
        {
            return new GeneralCastInfo();
        }

        /// <summary>
        /// The fields are read in table order, and the id is returned as the row key. castRange and
        /// delay go through converting setters.
        /// </summary>
        public override int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            buf.ReadUTFString();
            linkedSpell = buf.ReadInt();
            clientLinkedSpell = buf.ReadInt();
            animationSpeed = buf.ReadFloat();
            cd = buf.ReadInt();
            buf.ReadUTFString();
            animation = buf.ReadUTFString();

            warn = buf.ReadByte() != 0;
            warnEffectId = buf.ReadInt();

            knockBackUp = buf.ReadByte() != 0;
            knockBackDownDuration = buf.ReadInt();
            blowUpDuration = buf.ReadInt();
            backUpSpeed = buf.ReadFloat();
            floatedRation = buf.ReadFloat();

            pullSpeed = buf.ReadInt();

            chat = buf.ReadInt();

            blink = buf.ReadFloat();
            blinkType = buf.ReadInt();
            interrupts = buf.ReadUTFString();

            attackRange = buf.ReadUTFString();
            areaType = buf.ReadInt();
            area = buf.ReadUTFString();

            // The setter converts this value and stores it in OriginalCastRange.
            castRange = buf.ReadFloat();

            angry = buf.ReadInt();
            angryToCast = buf.ReadInt();

            rush = buf.ReadFloat();
            rushType = buf.ReadInt();
            chargingTimes = buf.ReadInt();
            ingoreMoveInterval = buf.ReadByte() != 0;

            flySpeed = buf.ReadFloat();
            destroyOnHitTarget = buf.ReadByte() != 0;
            threadMove = buf.ReadByte() != 0;

            // Besides filling Delay and TickTimes, this sets initialDelay and warnTime.
            delay = buf.ReadUTFString();

            skillStrike = buf.ReadByte() != 0;
            petAngry = buf.ReadInt();
            petAngryToCost = buf.ReadInt();
            noChange = buf.ReadByte() != 0;
            return id;
        }
    }
}
