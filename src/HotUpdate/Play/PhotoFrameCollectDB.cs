/*
 * Decodes one photo frame collection row into the DecorationCollectDB attributes, with its type
 * property set to Photo by the constructor.
 */
namespace HotUpdate.Play
{
    public partial class PhotoFrameCollectDB:DecorationCollectDB
    {
        /// <summary>
        /// The constructor sets type before Read runs, so even an unread row reports Photo.
        /// </summary>
        public PhotoFrameCollectDB()
        {
            type = DecorationType.Photo;
        }
        public DecorationType type
        {
            get;
            set;
        }


        /// <summary>
        /// Overrides the throwing base Read. Reads id, count, then 27 attribute ints in the same
        /// order as BubbleCollectDB.Read, and returns id.
        /// </summary>
        public override int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            count = buf.ReadInt();
            ATTR_max_hp = buf.ReadInt();
            ATTR_max_hp_per_all = buf.ReadInt();
            // The third attribute column lands in ATTR_attack_per_all; ATTR_attack stays 0 on a
            // fresh row.
            ATTR_attack_per_all = buf.ReadInt();
            ATTR_attack_speed = buf.ReadInt();
            ATTR_defense = buf.ReadInt();
            ATTR_defense_per_all = buf.ReadInt();
            ATTR_hit = buf.ReadInt();
            ATTR_miss = buf.ReadInt();
            ATTR_crit = buf.ReadInt();
            ATTR_crit_rate = buf.ReadInt();
            ATTR_crit_multiple = buf.ReadInt();
            ATTR_move_speed = buf.ReadInt();
            ATTR_crit_anti = buf.ReadInt();
            ATTR_crit_anit_rate = buf.ReadInt();
            ATTR_hui_xin = buf.ReadInt();
            ATTR_hui_xin_anti = buf.ReadInt();
            ATTR_damage_jia = buf.ReadInt();
            ATTR_damage_jia_per = buf.ReadInt();
            ATTR_damage_jian = buf.ReadInt();
            ATTR_damage_jian_per = buf.ReadInt();
            ATTR_lian_ji = buf.ReadInt();
            ATTR_lian_ji_anti = buf.ReadInt();
            ATTR_effect_incr = buf.ReadInt();
            ATTR_state_hit = buf.ReadInt();
            ATTR_state_anti = buf.ReadInt();
            ATTR_wuxing_effect = buf.ReadInt();
            ATTR_wuxing_effect_anti = buf.ReadInt();
            return id;
        }
    }
}
