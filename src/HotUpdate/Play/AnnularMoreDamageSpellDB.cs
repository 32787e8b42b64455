/*
 * Reads one multi-wave spell record from a ByteBuf and turns its timing fields from milliseconds
 * into seconds. Read walks the shared base fields in a fixed order. It then reads an optional
 * float array that goes through damageDelay and an optional string array that goes through delay.
 * Those two setters fill warnTime, initialDelay, Delay and TickTimes. ValidateWarnTime later moves
 * warnTime to the entry for a given wave, so damageDelay must have been set before it is called.
 */
using System.Collections.Generic;

namespace HotUpdate.Play {
    public class AnnularMoreDamageSpellDB : SpellBaseDB {
        private float[] mDamageDelay;

        public override int Type => 6;

        public override int CastDataType => 5;

        public override int CastInfoType => 6;

        /// <summary>
        /// The getter always returns null. The setter parses each string as '='-separated
        /// millisecond integers into one inner list of seconds, so "500=1000" becomes [0.5, 1.0].
        /// An empty entry returns at once, before the TickTimes loop runs. An empty first entry
        /// also sets initialDelay to 0.
        /// </summary>
        public string[] delay {
            get => null;
            set {
                Delay = new List<List<float>>(value.Length);
                for (int i = 0; i < value.Length; i++) {
                    if (string.IsNullOrEmpty(value[i])) {
                        if (i == 0) {
                            initialDelay = 0f;
                        }
                        return;
                    }

                    var delays = value[i].ToIntArr('=');
                    Delay.Add(new List<float>(delays.Length));
                    foreach (var d in delays) {
                        // Indexing by i lines up with the Add above only because an empty entry
                        // returns instead of skipping ahead.
                        Delay[i].Add(d / 1000f);
                    }

                    if (i == 0) {
                        // The first number of the first wave becomes initialDelay, so "500=1000"
                        // gives 0.5.
                        initialDelay = delays[0] / 1000f;
                    }
                }

                // Adds the size of every inner list to TickTimes rather than replacing it. With
                // the base start of 1, lists of 2 and 1 entries give 4.
                foreach (var d in Delay) {
                    TickTimes += d.Count;
                }
            }
        }

        public List<List<float>> Delay { get; set; }

        /// <summary>
        /// The setter scales the passed array in place by 0.001, so 1500 becomes 1.5, and copies
        /// the first entry into warnTime. Read only calls it with at least one value.
        /// </summary>
        public float[] damageDelay {
            get => mDamageDelay;
            set {
                for (int i = 0; i < value.Length; i++) {
                    value[i] = value[i] * 0.001f;
                }

                mDamageDelay = value;
                warnTime = value[0];
            }
        }

        public override BaseCastData CreateCastData() {
            return new MoreDamageCastData();
        }

        public override CastInfo CreateCastInfo() {
            return new AnnularMoreDamageCastInfo();
        }

        /// <summary>
        /// A wave from 1 to Length-1 picks entry wave-1. Any other wave, including 0, negatives and
        /// Length or more, picks the last entry. With 3 entries, wave 2 gives index 1 and wave 3
        /// gives index 2.
        /// </summary>
        public void ValidateWarnTime(int wave) {
            if (wave > 0 && wave < mDamageDelay.Length) {
                warnTime = mDamageDelay[wave - 1];
            } else {
                warnTime = mDamageDelay[mDamageDelay.Length - 1];
            }
        }

        /// <summary>
        /// The field order must match the stream exactly. Reads whose results are dropped (text,
        /// icon and the int below) still consume bytes so that later fields stay aligned. The
        /// returned id is the record key.
        /// </summary>
        public override int Read(ByteBuf buf) {
            id = buf.ReadInt();
            buf.ReadUTFString(); //text
            linkedSpell = buf.ReadInt();
            clientLinkedSpell = buf.ReadInt();
            animationSpeed = buf.ReadFloat();
            cd = buf.ReadInt();
            buf.ReadUTFString(); //icon
            animation = buf.ReadUTFString();
            warn = buf.ReadByte() != 0;
            warnEffectId = buf.ReadInt();
            knockBackUp = buf.ReadByte() != 0;
            knockBackDownDuration = buf.ReadInt();
            blowUpDuration = buf.ReadInt();
            backUpSpeed = buf.ReadFloat();
            floatedRation = buf.ReadFloat();
            // Consumed and discarded to keep the following fields aligned.
            buf.ReadInt();
            chat = buf.ReadInt();
            blink = buf.ReadFloat();
            blinkType = buf.ReadInt();
            interrupts = buf.ReadUTFString();
            attackRange = buf.ReadUTFString();
            areaType = buf.ReadInt();
            area = buf.ReadUTFString();
            angry = buf.ReadInt();
            angryToCast = buf.ReadInt();
            rush = buf.ReadFloat();
            rushType = buf.ReadInt();
            threadMove = buf.ReadByte() != 0;
            // A length of zero or less leaves damageDelay unset, and ValidateWarnTime then has no
            // array to read.
            short len = buf.ReadShort();
            if (len > 0) {
                var values = new float[len];
                for (int i = 0; i < len; i++) {
                    values[i] = buf.ReadFloat();
                }

                // Assigned through the property so that the millisecond scaling and warnTime both
                // apply.
                damageDelay = values;
            }

            len = buf.ReadShort();
            if (len > 0) {
                var temp = new string[len];
                for (int i = 0; i < len; i++) {
                    temp[i] = buf.ReadUTFString();
                }

                delay = temp;
            }

            petAngry = buf.ReadInt();
            petAngryToCost = buf.ReadInt();
            return id;
        }
    }
}
