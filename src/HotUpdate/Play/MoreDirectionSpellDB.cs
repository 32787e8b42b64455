/*
 * Reads a multi-projectile spell row with type code 11. It adds count, angle, wave settings, bomb
 * settings and a travel distance to the shared spell fields. initialDelay is read in milliseconds
 * and stored in seconds in both its own field and warnTime, and distance is divided by 50 when
 * set. castRange always reports perfectRange.
 */
using System;

namespace HotUpdate.Play
{
	public class MoreDirectionSpellDB : SpellBaseDB
	{
		public override int Type => 11;
		public override int CastDataType => 11;
		public override int CastInfoType => 11;

		public int wave { get; set; }
		public float waveDelay { get; set; }
		public int count { get; set; }
		public int angle { get; set; }
		public bool isBombInDestroy { get; set; }
		public int bombId { get; set; }
		private float mDistance;
		/// <summary>
		/// The setter divides by 50, so a table distance of 250 is stored as 5.
		/// </summary>
		public float distance { get { return mDistance; } set { mDistance = value / 50f; } }
		private float mInitialDelay;

		/// <summary>
		/// The setter expects milliseconds and the getter returns seconds: setting 300 stores 0.3
		/// in both mInitialDelay and warnTime. Assigning the getter's value back would divide it by
		/// 1000 again.
		/// </summary>
		public override float initialDelay
		{
			get
			{
				return mInitialDelay;
			}
			set
			{
				warnTime = mInitialDelay = value * 0.001f;
			}
		}

		public override float castRange
		{
			get { return perfectRange; }
			set { base.castRange = value; }
		}

		public override BaseCastData CreateCastData()
		{
			return new MoreDirectionCastData();
		}

		public override CastInfo CreateCastInfo()
		{
			return new MoreDirectionCastInfo();
		}

		/// <summary>
		/// The reads follow table order. initialDelay and distance go through converting setters,
		/// and the id is returned as the row key.
		/// </summary>
		public override int Read(ByteBuf buf)
		{
			id = buf.ReadInt();
			buf.ReadUTFString();
			linkedSpell = buf.ReadInt();
			clientLinkedSpell = buf.ReadInt();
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

			skillStrike = buf.ReadByte() != 0;

			// Read as a float in milliseconds; the setter converts it and also fills warnTime.
			initialDelay = buf.ReadFloat();
			count = buf.ReadInt();
			angle = buf.ReadInt();
			wave = buf.ReadInt();
			waveDelay = buf.ReadFloat();
			flySpeed = buf.ReadFloat();
			destroyOnHitTarget = buf.ReadByte() != 0;
			isBombInDestroy = buf.ReadByte() != 0;
			bombId = buf.ReadInt();
			distance = buf.ReadFloat();
			petAngry = buf.ReadInt();
			petAngryToCost = buf.ReadInt();

			return id;
		}
	}
}
