/*
 * Describes a summon spell with type code 10 and summon-specific cast data and info. flyingSpeed
 * writes the inherited mFlySpeed and size writes its own field, both divided by 50 when set, so a
 * table value of 100 becomes 2. castRange always reports perfectRange. It declares no Read of its
 * own.
 */
using System;

namespace HotUpdate.Play
{
	public class SummonSpellDB : SpellBaseDB
	{
		public override int Type => 10;
		public override int CastDataType => 10;
		public override int CastInfoType => 10;

		public float flyingSpeed
		{
			get { return mFlySpeed; }
			set { mFlySpeed = value / 50f; }
		}

		private float mSize;

		public float size
		{
			get { return mSize; }
			set { mSize = value / 50f; }
		}

		public override float castRange
		{
			get { return perfectRange; }
			set { base.castRange = value; }
		}

		public override CastInfo CreateCastInfo()
		{
			return new SummonCastInfo();
		}

		public override BaseCastData CreateCastData()
		{
			return new SummonCastData();
		}

	}
}
