/*
 * Plays the fixed sound for a ClickSound value, or nothing for NONE.
 */
namespace HotUpdate.UIExtern
{
    public static class ClickSoundUtil
    {
        public static void Play(ClickSound sound)
        {
            if (sound == ClickSound.NONE)
                return;

            AudioModule.Ins.PlayFixedSound(sound.GetEnumMember());
        }
    }
}
