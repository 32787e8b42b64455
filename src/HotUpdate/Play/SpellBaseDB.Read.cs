/*
 * Gives every spell table row its default spell type, cast-data and cast-info factories, and a
 * reader that fills the shared fields from a ByteBuf in fixed column order. Read returns the row
 * id so the caller can key the row by it; subclasses replace the type ids, factories and reader to
 * match their own tables.
 */
namespace HotUpdate.Play {
    /// <summary>
    /// 技能表的公共部分：技能类型、施法数据/信息的类型和创建，以及通用行格式的读取。
    /// 子类按自己的表覆盖；没有覆盖 Read 的（目标技能、召唤技能）按通用格式读。
    /// </summary>
    public partial class SpellBaseDB {
        /// <summary>
        /// 技能类型（SpellType）
        /// </summary>
        public virtual int Type => SpellType.Objective;

        /// <summary>
        /// 施法数据的类型，同类型的施法数据共用一个对象池
        /// </summary>
        public virtual int CastDataType => 1;

        /// <summary>
        /// 施法信息的类型，同类型的施法信息共用一个对象池
        /// </summary>
        public virtual int CastInfoType => 1;

        /// <summary>
        /// Returns a new GeneralCastData on every call; since objects of the same CastDataType
        /// share a pool, an override should change CastDataType along with the class it creates.
        /// </summary>
        public virtual BaseCastData CreateCastData() {
            return new GeneralCastData();
        }

        /// <summary>
        /// Same rule for cast info: a new GeneralCastInfo per call, paired with CastInfoType.
        /// </summary>
        public virtual CastInfo CreateCastInfo() {
            return new GeneralCastInfo();
        }

        /// <summary>
        /// 通用行格式：各技能表共有的列，顺序与各子类表的公共前段一致
        /// </summary>
        public virtual int Read(ByteBuf buf) {
            id = buf.ReadInt();
            // The text and icon columns are read and discarded only to move the cursor; removing
            // either read shifts every later field onto the wrong bytes.
            buf.ReadUTFString(); //text
            linkedSpell = buf.ReadInt();
            clientLinkedSpell = buf.ReadInt();
            animationSpeed = buf.ReadFloat();
            cd = buf.ReadInt();
            buf.ReadUTFString(); //icon
            animation = buf.ReadUTFString();
            // Boolean columns are single bytes and any nonzero value means true, so 2 reads as
            // true just as 1 does.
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
            skillStrike = buf.ReadByte() != 0;
            petAngry = buf.ReadInt();
            petAngryToCost = buf.ReadInt();
            noChange = buf.ReadByte() != 0;
            return id;
        }
    }
}
