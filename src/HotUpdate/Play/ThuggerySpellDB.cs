/*
 * Reads a repeated-strike spell row with type code 7. count sets TickTimes to the same number.
 * delay and initialDelay are read in milliseconds and stored in seconds, but unlike the
 * multi-projectile spell, this initialDelay does not touch warnTime. castRange always reports
 * perfectRange.
 */
using System;
namespace HotUpdate.Play
{
	public class ThuggerySpellDB : SpellBaseDB
	{
		public override int Type => 7;
		public override int CastDataType => 7;
		public override int CastInfoType => 7;

		private int mCount;
		/// <summary>
		/// TickTimes equals count here, so a count of 3 gives 3 ticks.
		/// </summary>
		public int count
		{
			get
			{
				return mCount;
			}
			set
			{
				mCount = value;
				TickTimes = mCount;
			}
		}
		public bool isReturnToOrigin { get; set; }
		private float mDelay;
		/// <summary>
		/// Milliseconds become seconds: setting 250 stores 0.25.
		/// </summary>
		public float delay
		{
			get
			{
				return mDelay;
			}
			set
			{
				mDelay = value * 0.001f;
			}
		}
		private float mInitialDelay;
		/// <summary>
		/// Setting 500 stores 0.5 and leaves warnTime unchanged.
		/// </summary>
		public override float initialDelay
		{
			get
			{
				return mInitialDelay;
			}
			set
			{
				mInitialDelay = value * 0.001f;
			}
		}
		public string warnEffect { get; set; }
		public override float castRange
		{
			get { return perfectRange; }
			set { base.castRange = value; }
		}

		public override BaseCastData CreateCastData()
		{
			return new ThuggeryCastData();
		}

		public override CastInfo CreateCastInfo()
		{
			return new ThuggeryCastInfo();
		}

		public override int Read(ByteBuf buf)
		{
			id = buf.ReadInt();
			buf.ReadUTFString();
			linkedSpell = buf.ReadInt();
			animationSpeed = buf.ReadFloat();
			cd = buf.ReadInt();
			buf.ReadUTFString();
			animation = buf.ReadUTFString();

			warn = buf.ReadByte() != 0;
			warnEffectId = buf.ReadInt();

			knockBackUp = buf.ReadByte() != 0;
			knockBackDownDuration = buf.ReadInt();
			blowUpDuration = buf.ReadInt();
			backUpSpeed = buf.ReadFloat();
			floatedRation = buf.ReadFloat();
			// An int at this position is read and discarded to keep the following fields aligned.
			buf.ReadInt();

			chat = buf.ReadInt();

			blink = buf.ReadFloat();
			blinkType = buf.ReadInt();
			interrupts = buf.ReadUTFString();

			attackRange = buf.ReadUTFString();
			areaType = buf.ReadInt();
			area = buf.ReadUTFString();

			angry = buf.ReadInt();
			angryToCast = buf.ReadInt();

			rush = buf.ReadFloat();
			rushType = buf.ReadInt();

			warnEffect = buf.ReadUTFString();
			// Both delays are read as floats in milliseconds and converted by their setters.
			delay = buf.ReadFloat();
			initialDelay = buf.ReadFloat();
			count = buf.ReadInt();
			isReturnToOrigin = buf.ReadByte() != 0;
			petAngry = buf.ReadInt();
			petAngryToCost = buf.ReadInt();

			return id;
		}
	}
}
