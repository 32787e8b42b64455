/*
 * Reads one spell record whose extra fields give a count, an angle, a radius, a distance and
 * repeated ticks. Setters convert the values on the way in: distances are divided by 50 and times
 * go from milliseconds to seconds. initialDelay also writes warnTime. castRange reports
 * perfectRange, which the base attackRange setter fills during Read.
 */
namespace HotUpdate.Play {
    public class DartsSpellDB : SpellBaseDB {
        private float mRadius;
        private float mDistance;
        private float mDelay;
        private int mTickTimes;
        private float mTickDelay;
        private float mInitialDelay;

        public override int Type => 9;

        public override int CastDataType => 9;

        public override int CastInfoType => 9;

        public float radius {
            get => mRadius;
            // Stored divided by 50, so 100 becomes 2.
            set => mRadius = value / 50f;
        }

        public float distance {
            get => mDistance;
            set => mDistance = value / 50f;
        }

        public int count { get; set; }

        public int angle { get; set; }

        public float delay {
            get => mDelay;
            set => mDelay = value * 0.001f;
        }

        public int tickTimes {
            get => mTickTimes;
            set {
                mTickTimes = value;
                // TickTimes is set to two more than the raw count, so 3 becomes 5.
                TickTimes = mTickTimes + 2;
            }
        }

        public float tickDelay {
            get => mTickDelay;
            set => mTickDelay = value * 0.001f;
        }

        public override float initialDelay {
            get => mInitialDelay;
            // The millisecond value is converted once and stored in both initialDelay and
            // warnTime, so 800 becomes 0.8.
            set => warnTime = mInitialDelay = value * 0.001f;
        }

        public int flyStayeEffect { get; set; }
        public int flyBackEffect { get; set; }

        /// <summary>
        /// The getter ignores the stored base value and returns perfectRange. The setter only
        /// writes the base property, which this getter never reads.
        /// </summary>
        public override float castRange {
            get {
                return perfectRange;
            }

            set => base.castRange = value;
        }

        public override BaseCastData CreateCastData() {
            return new DartsCastData();
        }

        public override CastInfo CreateCastInfo() {
            return new DartsCastInfo();
        }

        /// <summary>
        /// This layout has no clientLinkedSpell or area, angry and rush fields. Its own fields
        /// follow attackRange in this exact order.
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

            // Consumed and discarded to keep the following fields aligned.
            buf.ReadInt();
            chat = buf.ReadInt();
            blink = buf.ReadFloat();
            blinkType = buf.ReadInt();
            interrupts = buf.ReadUTFString();
            attackRange = buf.ReadUTFString();
            flyStayeEffect = buf.ReadInt();
            flyBackEffect = buf.ReadInt();
            initialDelay = buf.ReadFloat();
            radius = buf.ReadFloat();
            distance = buf.ReadFloat();
            count = buf.ReadInt();
            angle = buf.ReadInt();
            delay = buf.ReadFloat();
            tickTimes = buf.ReadInt();
            tickDelay = buf.ReadFloat();
            petAngry = buf.ReadInt();
            petAngryToCost = buf.ReadInt();
            return id;
        }
    }
}
