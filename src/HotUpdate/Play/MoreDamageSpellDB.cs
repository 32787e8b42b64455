/*
 * Reads a multi-hit damage spell row with type code 5. The delay string lists per-hit delays,
 * which become the Delay array in seconds, set TickTimes to their count and set initialDelay to
 * the first delay. damageDelay is write-only and sets warnTime in seconds. castRange always
 * reports perfectRange; setting it only forwards the value to the base property.
 */
using Google.Protobuf.Collections;

namespace HotUpdate.Play
{
	public class MoreDamageSpellDB : SpellBaseDB
	{
		public override int Type => 5;
		public override int CastDataType => 5;
		public override int CastInfoType => 5;

		/// <summary>
		/// Each element returned by ToIntArr is treated as milliseconds: "200=500=800" gives Delay
		/// {0.2, 0.5, 0.8}, TickTimes 3 and initialDelay 0.2. An empty string only sets
		/// initialDelay to 0 and leaves Delay and TickTimes as they were.
		/// </summary>
		public string delay
		{
			get { return string.Empty; }
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					initialDelay = 0;
				}
				else
				{
					var strs = value.ToIntArr('=');
					Delay = new float[strs.Length];
					for (int i = 0; i < strs.Length; i++)
					{
						Delay[i] = strs[i] / 1000f;
					}

					TickTimes = strs.Length;
					initialDelay = Delay[0];
				}
			}
		}

		/// <summary>
		/// 每一段技能伤害的延迟
		/// </summary>
		public float[] Delay { get; private set; }

		/// <summary>
		/// Converts milliseconds to seconds, so 1500 gives a warnTime of 1.5.
		/// </summary>
		public int damageDelay { set { warnTime = value * 0.001f; } }

		public override float castRange
		{
			// The getter ignores whatever was set and returns perfectRange.
			get { return perfectRange; }
			set { base.castRange = value; }
		}

		public override BaseCastData CreateCastData()
		{
			return new MoreDamageCastData();
		}

		public override CastInfo CreateCastInfo()
		{
			return new MoreDamageCastInfo();
		}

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
			threadMove = buf.ReadByte() != 0;

			// The delay string comes after threadMove and before damageDelay, and its setter fills
			// Delay, TickTimes and initialDelay here.
			delay = buf.ReadUTFString();
			damageDelay = buf.ReadInt();
			petAngry = buf.ReadInt();
			petAngryToCost = buf.ReadInt();
			return id;
		}
	}
}
