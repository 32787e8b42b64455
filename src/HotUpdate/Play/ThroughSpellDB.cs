/*
 * Reads a dash-through spell row with type code 8. count sets TickTimes to one more than itself,
 * the clips string is split into DashClips, and the final-hit delay goes into warnTime in seconds.
 * Final area settings and a cross flag are stored as plain values, and castRange always reports
 * perfectRange.
 */
using System;

namespace HotUpdate.Play
{
	public class ThroughSpellDB : SpellBaseDB
	{
		public override int Type => 8;
		public override int CastDataType => 8;
		public override int CastInfoType => 8;

		/// <summary>
		/// Setting count also sets TickTimes: a count of 3 gives 4 ticks.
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
				TickTimes = mCount + 1;
			}
		}
		public string[] DashClips { get; private set; }
		public int Final_areaType { get; set; }
		public string Final_area { get; set; }
		public bool hasFinalCross { get; set; }
		/// <summary>
		/// Write-only; milliseconds become seconds, so 400 gives a warnTime of 0.4.
		/// </summary>
		public float finalHitDelay { set { warnTime = value * 0.001f; } }
		/// <summary>
		/// Splits on '=', so "a=b" gives two clip names. An empty value leaves DashClips unchanged,
		/// which means null on a new object.
		/// </summary>
		public string clips
		{
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					DashClips = value.Split('=');
				}
			}
		}
		private int mCount;
		public override float castRange
		{
			get { return perfectRange; }
			set { base.castRange = value; }
		}

		public override BaseCastData CreateCastData()
		{
			return new ThroughCastData();
		}

		public override CastInfo CreateCastInfo()
		{
			return new ThroughCastInfo();
		}

		/// <summary>
		/// The fields are read in table order and the id is returned as the row key. clips, count
		/// and finalHitDelay go through setters with side effects.
		/// </summary>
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
			// An int stored at this position is read and discarded so that the following fields
			// stay aligned.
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
			chargingTimes = buf.ReadInt();
			ingoreMoveInterval = buf.ReadByte() != 0;

			flySpeed = buf.ReadFloat();
			destroyOnHitTarget = buf.ReadByte() != 0;
			threadMove = buf.ReadByte() != 0;
			clips = buf.ReadUTFString();
			// The count setter also updates TickTimes.
			count = buf.ReadInt();
			hasFinalCross = buf.ReadByte() != 0;
			finalHitDelay = buf.ReadFloat();
			Final_areaType = buf.ReadInt();
			Final_area = buf.ReadUTFString();

			petAngry = buf.ReadInt();
			petAngryToCost = buf.ReadInt();

			return id;
		}
	}
}
