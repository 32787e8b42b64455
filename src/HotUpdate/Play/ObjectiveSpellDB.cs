/*
 * Describes a target-selected spell with type code 2 that shares cast data and info type 1, and
 * the general factory objects, with the directional spell. Its castRange setter converts table
 * units by dividing by 50 and scaling by 0.9, and the getter returns the stored value with no
 * fallback. It declares no Read of its own.
 */
namespace HotUpdate.Play
{
    public class ObjectiveSpellDB : SpellBaseDB
    {
        public override int Type => 2;
        public override int CastDataType => 1;
        public override int CastInfoType => 1;

        private float mCastRange;

        public override float castRange
        {
            get { return mCastRange; }
            set { mCastRange = value / 50f * 0.9f; }
        }

        public override BaseCastData CreateCastData()
        {
            return new GeneralCastData();
        }

        public override CastInfo CreateCastInfo()
        {
            return new GeneralCastInfo();
        }

    }
}
