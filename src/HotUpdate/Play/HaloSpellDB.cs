/*
 * Reads a halo spell row that is marked as a multi-target skill and uses type code 12 for its
 * cast, cast data and cast info. The cast range from the table is converted when it is set, and
 * the getter falls back to perfectRange when no positive range was stored. Its field layout is
 * shorter than the directional spell's: it has no client-linked spell and no knockback fields, and
 * it adds a followTarget flag.
 */
using System;

namespace HotUpdate.Play
{
	public class HaloSpellDB : SpellBaseDB
	{
		/// <summary>
		/// 释放技能类型
		/// </summary>
		public override int Type => 12;
		/// <summary>
		/// 技能释放判定类数据类型
		/// </summary>
		public override int CastDataType => 12;
		/// <summary>
		/// 技能数据携带类数据类型
		/// </summary>
		public override int CastInfoType => 12;
		/// <summary>
		/// 是否群攻类技能
		/// </summary>
		public override bool IsManyHurtSkill => true;
		/// <summary>
		/// 技能是否跟随目标
		/// </summary>
		public bool followTarget { get; set; }

		private float mCastRange;

		public override float castRange
		{
			get
			{
				// A stored range of zero or less falls back to perfectRange. A table value of 100
				// is stored as 100 / 50 * 0.9 = 1.8.
				return mCastRange > 0 ? mCastRange : perfectRange;
			}
			set { mCastRange = value / 50f * 0.9f; }
		}

		public override BaseCastData CreateCastData()
		{
			return new HaloCastData();
		}

		public override CastInfo CreateCastInfo()
		{
			return new HaloCastInfo();
		}

		/// <summary>
		/// The followTarget byte comes right after warnEffectId. The castRange read below goes
		/// through the converting setter.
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
			followTarget = buf.ReadByte() != 0;
			interrupts = buf.ReadUTFString();

			attackRange = buf.ReadUTFString();
			areaType = buf.ReadInt();
			area = buf.ReadUTFString();

			castRange = buf.ReadFloat();

			chat = buf.ReadInt();

			blink = buf.ReadFloat();
			blinkType = buf.ReadInt();

			angry = buf.ReadInt();
			angryToCast = buf.ReadInt();

			rush = buf.ReadFloat();
			rushType = buf.ReadInt();

			ingoreMoveInterval = buf.ReadByte() != 0;

			petAngry = buf.ReadInt();
			petAngryToCost = buf.ReadInt();
			noChange = buf.ReadByte() != 0;

			return id;
		}
	}
}
