/*
 * Builds and sends Skill-module requests. Each method opens a buffer with InitSendBuf for one
 * SkillClient protocol, appends int32 and bool fields in the fixed order the server reads them,
 * then calls DoSend. Initialize requests the full skill list right away. The overloads of SkillUp
 * and SkillReset differ in whether a race is written. The CastSpell overloads pair a unit or
 * coordinate target with either a blink point or a flag.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class SkillRequester : BaseRequester<SkillRequester>
    {
        private readonly int ModId = (int)Mod.Skill;

        public override void Initialize()
        {
            SkillGet();
        }

        #region SkillGet
        public void SkillGet()
        {
            InitSendBuf(ModId, (int)SkillClient.SkillGet);
            DoSend();
        }
        #endregion

        #region SkillUp
        public void SkillUp(int group, int typ)
        {
            var buf = InitSendBuf(ModId, (int)SkillClient.SkillUp);
            SocketByteUtil.WriteInt32(buf, group);
            SocketByteUtil.WriteInt32(buf, typ);
            DoSend();
        }
        /// <summary>
        /// Writes race between group and typ, so the server reads group, race, typ; the
        /// two-argument form leaves race out.
        /// </summary>
        public void SkillUp(int group, int race, int typ)
        {
            var buf = InitSendBuf(ModId, (int)SkillClient.SkillUp);
            SocketByteUtil.WriteInt32(buf, group);
            SocketByteUtil.WriteInt32(buf, race);
            SocketByteUtil.WriteInt32(buf, typ);
            DoSend();
        }
        #endregion

        #region SkillReset
        public void SkillReset()
        {
            InitSendBuf(ModId, (int)SkillClient.SkillReset);
            DoSend();
        }
        /// <summary>
        /// Writes the race as the only field; the parameterless overload sends an empty body.
        /// </summary>
        public void SkillReset(int race)
        {
            var buf = InitSendBuf(ModId, (int)SkillClient.SkillReset);
            SocketByteUtil.WriteInt32(buf, race);
            DoSend();
        }
        #endregion

        #region CastSpell
        public void CastSpell(int spellType, int spellIndex, UnitData unit, Point blink)
        {
            var buf = InitSendBuf(ModId, (int)SkillClient.CastSpell);
            SocketByteUtil.WriteInt32(buf, spellType);
            // The index is written only when it is non-negative, so a negative index makes the
            // payload four bytes shorter instead of sending the value.
            if (spellIndex >= 0)
            {
                SocketByteUtil.WriteInt32(buf, spellIndex);    // 技能序列索引
            }
            // A true flag means a scene unit follows, written by SceneObject.Write; the coordinate
            // overloads write false followed by x and y.
            SocketByteUtil.WriteBool(buf, true);
            Singleton<SceneObject>.Ins.Write(buf, unit);
            // The second true flag announces the blink x and y that follow.
            SocketByteUtil.WriteBool(buf, true);
            SocketByteUtil.WriteInt32(buf, blink.x);
            SocketByteUtil.WriteInt32(buf, blink.y);
            DoSend();
        }
        public void CastSpell(int spellType, int spellIndex, UnitData unit, bool blink)
        {
            var buf = InitSendBuf(ModId, (int)SkillClient.CastSpell);
            SocketByteUtil.WriteInt32(buf, spellType);
            if (spellIndex >= 0)
            {
                SocketByteUtil.WriteInt32(buf, spellIndex);    // 技能序列索引
            }
            SocketByteUtil.WriteBool(buf, true);
            Singleton<SceneObject>.Ins.Write(buf, unit);
            // When blink is true, a single false flag is written with no coordinates; when it is
            // false, nothing follows the target.
            if (blink)
            {
                SocketByteUtil.WriteBool(buf, false);
            }
            DoSend();
        }
        public void CastSpell(int spellType, int spellIndex, Point coord, Point blink)
        {
            var buf = InitSendBuf(ModId, (int)SkillClient.CastSpell);
            SocketByteUtil.WriteInt32(buf, spellType);
            if (spellIndex >= 0)
            {
                SocketByteUtil.WriteInt32(buf, spellIndex);    // 技能序列索引
            }
            SocketByteUtil.WriteBool(buf, false);
            SocketByteUtil.WriteInt32(buf, coord.x);
            SocketByteUtil.WriteInt32(buf, coord.y);
            SocketByteUtil.WriteBool(buf, true);
            SocketByteUtil.WriteInt32(buf, blink.x);
            SocketByteUtil.WriteInt32(buf, blink.y);
            DoSend();
        }
        public void CastSpell(int spellType, int spellIndex, Point coord, bool blink)
        {
            var buf = InitSendBuf(ModId, (int)SkillClient.CastSpell);
            SocketByteUtil.WriteInt32(buf, spellType);
            if (spellIndex >= 0)
            {
                SocketByteUtil.WriteInt32(buf, spellIndex);    // 技能序列索引
            }
            SocketByteUtil.WriteBool(buf, false);
            SocketByteUtil.WriteInt32(buf, coord.x);
            SocketByteUtil.WriteInt32(buf, coord.y);
            // Same flag rule as the unit overload: true writes one false flag, false ends the
            // message after the coordinates.
            if (blink)
            {
                SocketByteUtil.WriteBool(buf, false);
            }
            DoSend();
        }
        #endregion

        /// <summary>
        /// Sends SkillStop with an empty body.
        /// </summary>
        public void SelfCastInterrupt()
        {
            InitSendBuf(ModId, (int)SkillClient.SkillStop);
            DoSend();
        }
    }
}
