/*
 * Wires EmojiText callbacks to game actions. Initialize must run before those callbacks fire; it
 * installs the link handler, the icon setter and no-op handlers for the rest. OnLink dispatches on
 * the link id: open a system, show an item tip, or join a team after scene, team and stage checks.
 * Afterwards it closes ChatWindow unless a team check returned early.
 */
using HotUpdate.UIExtern.Emoji;
using HotUpdate.UI;
using SuperScrollView;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AOT;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public static class EmoActions
    {
        public const int openSystem = 1;
        public const int openItemTip = 2;
        public const int openMoney = 3;
        public const int teamJoin = 4;
        public static void Initialize()
        {
            EmojiEvents.onbtnCallBack = OnBtn;
            EmojiEvents.onLinkCallBack = OnLink;
            EmojiEvents.setBtnCallBack = (p, s) => { };
            EmojiEvents.releaseBtnCallBack = (p, s) => { };
            EmojiEvents.setIconCallBack = SetIcon;
            EmojiEvents.releaseIconCallBack = ReIcon;
        }

        static void SetEmo(SpritAnim anim, TagData p)
        {
        }
        static void ReEmo(SpritAnim anim, TagData p)
        {
            anim.spriteFrames.Clear();
        }
        static void SetIcon(Image img, TagData p)
        {
            // Sprite name is "icon_lt_" plus the tag id, so id 3 gives "icon_lt_3" from the Emoji
            // atlas.
            img.sprite = AOT.Singleton<UIAtlas>.Ins.GetSprite("Emoji", "icon_lt_" + p.id);
        }
        static void ReIcon(Image img, TagData p)
        {
        }
        static void OnLink(int id, object dataid, EmojiText txt)
        {
            switch (id)
            {
                case openSystem:
                    // dataid may be a boxed int or a numeric string.
                    SystemId.Open(dataid is int ? (int)dataid : int.Parse(dataid as string));
                    break;
                case openItemTip:
                // Item and money links share one handler and need dataid to be a boxed int.
                case openMoney:
                    TipsUtils.OpenCommonItemPop((int)dataid);
                    break;
                case teamJoin:
                    if (AOT.Singleton<SceneModule>.Ins.IsInstanceZones)
                    {
                        TipsUtils.OpenTips("在副本中，无法加入队伍");
                        return;
                    }
                    if (ManagedSingleton<TeamData>.Ins.HasTeam)
                    {
                        TipsUtils.OpenTips("已加入其他队伍");
                        return;
                    }
                    // dataid is a '='-separated string: index 1 is the scene id used for the
                    // lookup and JoinTeam, and index 2 is JoinTeam's first argument.
                    int[] arr = (dataid as string).ToIntArr('=');
                    TeamMountainDB teamdb = ManagedSingleton<TeamData>.Ins.GetLayerDBBySceneId(arr[1]);
                    if (ManagedSingleton<MeridianData>.Ins.Stage < teamdb.minMeridianStage)
                    {
                        TipsUtils.OpenLangTips("未满足入队要求");
                        return;
                    }
                    BaseRequester<TeamRequester>.Ins.JoinTeam(arr[2], arr[1]);
                    break;
                default:
                    LogUtil.LogError("unknown type emo link");
                    break;
            }
            // Reached by every case that does not return early, including unknown ids.
            AOT.Singleton<WindowManager>.Ins.Close<ChatWindow>(true);//关闭发言窗口
        }
        static void OnBtn(int id, object dataid, EmojiText txt)
        {
        }
    }
}
