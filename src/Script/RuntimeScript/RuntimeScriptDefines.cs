/*
 * Holds the enums for a grid-digging mini game (dig sizes, grid kinds, mesh variants, effect
 * kinds, game states and request categories) plus contracts for explosion effects and prioritised
 * board effects.
 */
namespace Script.RuntimeScript
{
    public enum ClickDigType
    {
        Smail,
        Big,
        /// <summary>
        /// Normal is an alias of Smail; both are 0 and compare equal.
        /// </summary>
        Normal = Smail,
    }

    public enum ClientDataHandleEnum
    {
        Init,
        PassClamp,
        EnterGame,
    }

    public enum GridEffectType
    {
        ClickDig,
        ClickBigDig,
        DoubleClick,
        PassiveBomb,
        PassiveClear,
        PassClamp,
        /// <summary>
        /// Normal aliases ClickDig, so both are 0.
        /// </summary>
        Normal = ClickDig,
    }

    public enum GridMeshType
    {
        None,
        Mesh1,
        Mesh2,
    }

    public enum GridType
    {
        Normal,
        Resource,
        Special,
        None,
    }

    public enum SandDigGameState
    {
        Normal,
        Begin,
        Going,
        LoadJson,
        LoadJsonOver,
        WaveEffect,
        PropEffect,
        PropEffectEnd,
        Pass,
        WaitPassLoading,
        Loading,
        LoadingOver,
        Finish,
    }

    public enum UrlType
    {
        Broad,
        Grid,
        GridProp,
        Prop,
        SpecialEvent,
    }
}

namespace Script.RuntimeScript.ExplosionEffect
{
    public enum ExplosionEnum
    {
        Row,
        Col,
        Bomb,
    }

    public interface IExplosion
    {
        void Play(GameLogic.SpecialEventItem item);
    }
}

namespace Script.RuntimeScript.Interface
{
    public interface BroadEffectInterface
    {
        int PlayEffectPriority { get; set; }
        void PlayEffect(bool overCheck);
    }
}
