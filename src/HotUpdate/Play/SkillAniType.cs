/*
 * Skill animation stages. The two negative members sit below NONE (0), the values 15 to 19 are
 * unused, and SPEED_CHANGE and SKILL take 20 and 21.
 */
namespace HotUpdate.Play
{
    public enum SkillAniType
    {
        CLIP_READY = -2,
        CLIP_READYING = -1,
        NONE = 0,
        CLIP = 1,
        CAST = 2,
        FLY = 3,
        HIT_AREA = 4,
        HURT = 5,
        OTHER_CAST = 6,
        CAST_READY = 7,
        CAST_READYING = 8,
        HURT_2ND = 9,
        SHAKE = 10,
        OTHER_CAST1 = 11,
        OTHER_CAST2 = 12,
        BLOW_FLY = 13,
        DASH = 14,
        SPEED_CHANGE = 20,
        SKILL = 21,
    }
}
