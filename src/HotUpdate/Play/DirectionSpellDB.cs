/*
 * Reads one directional spell row from a ByteBuf in a fixed field order and turns several raw
 * fields into runtime values through property setters. The xuli setter derives the first-phase
 * ready time, delay sets both warnTime and initialDelay in seconds, and castRange is computed from
 * area and areaType the first time it is read. All three type codes are 1, and the factory methods
 * create general cast data and cast info objects. Read has to consume fields in exactly the order
 * the table stores them, including two strings it reads and discards.
 */
using System;
using Google.Protobuf.Collections;

namespace HotUpdate.Play
{
	public class DirectionSpellDB : SpellBaseDB
	{
		/// <summary>
		/// First-phase ready time in seconds; only the xuli setter writes it, so it stays 0 when
		/// that string is empty or has no '='.
		/// </summary>
		private float mfpTime = 0;
		public override int Type => 1;
		public override int CastDataType => 1;
		public override int CastInfoType => 1;

		public override float FirstPhaseReadyTime => mfpTime;

		public override bool IsFlySkill => mFlySpeed > 0;

		/// <summary>
		/// The getter always returns an empty string. The setter takes the first '='-separated part
		/// as milliseconds, converts it to seconds and scales it by 0.9; for example "1000=2" gives
		/// 0.9. A value with a single part is ignored, and a part that is not a number makes
		/// float.Parse throw.
		/// </summary>
		public string xuli
        {
            get { return string.Empty; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    var strs = value.Split('=');
                    if (strs.Length >= 2)
                    {
                        mfpTime = (float.Parse(strs[0]) / 1000f) * 0.9f;
                    }
                }
            }
        }

		public int delay
		{
			// Reading converts warnTime back to whole milliseconds by truncation. Setting 500
			// makes both initialDelay and warnTime 0.5.
			get { return (int)(warnTime * 1000f); }
			set { initialDelay = warnTime = value / 1000f; }
		}

		/// <summary>
		/// The value -1 marks the range as not yet computed; the getter replaces it on first use.
		/// </summary>
		private float mCastRange = -1;

		public override float castRange
		{
			get
			{
				// The range is computed only once, so later changes to area or areaType do not
				// affect the cached value.
				if (mCastRange == -1)
				{
					if (string.IsNullOrEmpty(area))
					{
						AOT.LogUtil.LogError(string.Format("技能区域数据配置错误{0}", id));
						mCastRange = 200;
					}
					else
					{
						string[] strs = area.Split('=');
						if (strs.Length == 0)
						{
							AOT.LogUtil.LogError(string.Format("技能区域数据配置错误{0}", id));
							mCastRange = 200;
						}
						else if (areaType == 1)
						{
							// For areaType 1 the first two parts are added: "300=100" gives 400,
							// which the final scaling turns into 7.2.
							mCastRange = float.Parse(strs[0]);
							if (strs.Length > 1)
							{
								mCastRange += float.Parse(strs[1]);
							}
						}
						else if (areaType == 2)
						{
							// For areaType 2 half of the first part is used, plus the third part
							// when present: "200=50=100" gives 100 + 100 = 200, which becomes 3.6.
							mCastRange = float.Parse(strs[0]) * 0.5f;
							if (strs.Length >= 3)
							{
								mCastRange += float.Parse(strs[2]);
							}
						}
						else if (areaType == 3)
						{
							mCastRange = float.Parse(strs[0]);
						}
						else if (areaType == 4)
						{
							mCastRange = float.Parse(strs[0]);
						}
					}
					// Table units are divided by 50 and scaled to 90%; the 200 fallback becomes
					// 3.6. An areaType outside 1 to 4 leaves -1 here, which becomes -0.018 and is
					// cached.
					mCastRange = (mCastRange / 50f) * 0.9f;
				}

				return mCastRange;
			}
		}

		public override BaseCastData CreateCastData()
		{
			return new GeneralCastData();
		}

		public override CastInfo CreateCastInfo()
		{
			return new GeneralCastInfo();
		}

		/// <summary>
		/// The fields are read in table order, and the id is returned as the row key. The delay and
		/// xuli assignments run their setters' conversions during the read.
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
			pullSpeed = buf.ReadInt();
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
			// This assignment also sets initialDelay and warnTime, converted to seconds.
			delay = buf.ReadInt();
			skillStrike = buf.ReadByte() != 0;
			ready = buf.ReadInt();
			xuli = buf.ReadUTFString();
			selfDestruction = buf.ReadByte() != 0;
			petAngry = buf.ReadInt();
			petAngryToCost = buf.ReadInt();
			noChange = buf.ReadByte() != 0;

			return id;
		}
	}
}
