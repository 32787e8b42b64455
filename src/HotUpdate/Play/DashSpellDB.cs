/*
 * Reads one spell record for a movement spell: a speed, clip names, type codes and an optional
 * point list. Read fills the base fields, then this record's fields through write-only setters
 * that split '='-separated strings and scale the values. The string delay setter derives
 * initialDelay and copies it into warnTime.
 */
using UnityEngine;

namespace HotUpdate.Play {
    public class DashSpellDB : SpellBaseDB {
        private Vector2[] mTJPoints;

        public override int Type => 4;

        public override int CastDataType => 4;

        public override int CastInfoType => 4;

        public float Speed { get; private set; }

        public string[] DashClips { get; private set; }

        public int[] DashTypes { get; private set; }

        /// <summary>
        /// The getter returns an empty string. The setter takes the first '='-part as milliseconds,
        /// so "300=600" gives 0.3, and a null or empty value gives 0. warnTime copies initialDelay
        /// in both cases.
        /// </summary>
        public string delay {
            get => string.Empty;
            set {
                if (string.IsNullOrEmpty(value)) {
                    initialDelay = 0f;
                } else {
                    var times = value.Split('=');
                    initialDelay = times[0].ToInt() / 1000f;
                }

                warnTime = initialDelay;
            }
        }

        public float tjSpeed {
            // Stored in Speed divided by 50, so 250 becomes 5.
            set => Speed = value / 50f;
        }

        public string tjClips {
            set {
                // An empty value leaves DashClips as it was, which is null if it was never set.
                if (!string.IsNullOrEmpty(value)) {
                    DashClips = value.Split('=');
                }
            }
        }

        public string tjType {
            set {
                if (!string.IsNullOrEmpty(value)) {
                    // Each '='-part becomes one int, so "1=2=3" gives [1, 2, 3].
                    string[] value1 = value.Split('=');
                    DashTypes = new int[value1.Length];
                    for (int i = 0; i < value1.Length; i++) {
                        DashTypes[i] = value1[i].ToInt();
                    }
                }
            }
        }

        /// <summary>
        /// Points are separated by '_' and each one is "x=y" in integers. "10=20_30=40" gives two
        /// points and TickTimes 2. Each point needs at least two numbers. An empty value sets
        /// TickTimes to 0.
        /// </summary>
        public string tjPoints {
            set {
                if (!string.IsNullOrEmpty(value)) {
                    var points = value.Split('_');

                    mTJPoints = new Vector2[points.Length];


                    for (int i = 0; i < points.Length; i++) {
                        var xy = points[i].ToIntArr('=');
                        mTJPoints[i] = new Vector2(xy[0], xy[1]);
                    }

                    TickTimes = mTJPoints.Length;
                } else {
                    TickTimes = 0;
                }
            }
        }

        /// <summary>
        /// The getter returns perfectRange instead of the value stored through the setter.
        /// </summary>
        public override float castRange {
            get {
                return perfectRange;
            }
            set => base.castRange = value;
        }

        public override BaseCastData CreateCastData() {
            return new DashCastData();
        }

        public override CastInfo CreateCastInfo() {
            return new DashCastInfo();
        }

        /// <summary>
        /// After the rush fields, this layout reads chargingTimes, tjSpeed, tjClips, delay and
        /// tjType in that order, and the order must match the stream.
        /// </summary>
        public override int Read(ByteBuf buf) {
            id = buf.ReadInt();
            buf.ReadUTFString(); //text
            linkedSpell = buf.ReadInt();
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
            chargingTimes = buf.ReadInt();
            tjSpeed = buf.ReadFloat();
            tjClips = buf.ReadUTFString();
            delay = buf.ReadUTFString();
            tjType = buf.ReadUTFString();
            petAngry = buf.ReadInt();
            petAngryToCost = buf.ReadInt();
            return id;
        }
    }
}
