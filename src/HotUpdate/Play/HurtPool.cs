/*
 * Singleton entry point that owns one instance of each floating-number effect and decides which
 * one shows a given hit. Initialize creates seven effects and caches ActiveManager.Ins, so it must
 * run before any Show call. Show routes a HurtInfo by who was hit, who caused it and its HurtType
 * flags. ShowOurSelf takes caller-formatted text for our own side, and ShowPassiveEffect looks up
 * a passive record and picks one of two styles. Clear reaches only the four damage-number effects.
 */
using System;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class HurtPool : Singleton<HurtPool>
    {
        private HurtEffect hurt;
        private SelfHurtEffect selfHurt;
        private PetCasterHitEffect petCasterHitEffect;
        private SelfCasterHitEffect selfCasterHitEffect;
        private PassiveEffect passiveEffect;
        private PetPassiveEffect petPassiveEffect;
        private HasTypeHurtEffect newHurtEffect;
        private ActiveManager activeManager;

        public override void Initialize()
        {
            // The inited guard makes repeated calls return early, so the effects are created once
            // per singleton.
            if (inited)
            {
                return;
            }
            base.Initialize();

            hurt = new HurtEffect();
            hurt.Initialize(20);
            
            selfHurt = new SelfHurtEffect();
            selfHurt.Initialize(10);

            petCasterHitEffect = new PetCasterHitEffect();
            petCasterHitEffect.Initialize(10);

            selfCasterHitEffect = new SelfCasterHitEffect();
            selfCasterHitEffect.Initialize(15);
            
            passiveEffect = new PassiveEffect();
            passiveEffect.Initialize(10);
            
            petPassiveEffect = new PetPassiveEffect();
            petPassiveEffect.Initialize(10);

            newHurtEffect = new HasTypeHurtEffect();
            newHurtEffect.Initialize(10);
            
            activeManager = ActiveManager.Ins;
        }

        public void Clear()
        {
            hurt?.Clear();
            selfHurt?.Clear();
            selfCasterHitEffect?.Clear();
            petCasterHitEffect?.Clear();
        }

        /// <summary>
        /// The checks run in order. Dead, hidden or off-camera hurters and no-hurt types (dodge,
        /// block, shield, break) show nothing. Hits on our side or friendly units use selfHurt.
        /// Otherwise a suppressed monster shows nothing, and hits from our own or friendly casters
        /// get the pet, typed or self-caster style. Everything else falls through to the generic
        /// hurt effect.
        /// </summary>
        public void Show(HurtInfo info)
        {
            //受击者已经死亡，不显示
            if (info.hurter.Released || !activeManager.ShowHurt || !info.hurter.InCamera)
            {
                return;
            }
            //不展示的类型
            if (HurtType.IsNoHurt(info.type))
            {
                return;
            }
            //自己和自己召唤\友军受击逻辑统一:橙色 or 红色气泡  10层
            if (info.hurter.IsOurSelf || GlobalModule.SelfData.IsFriendly(info.hurter))
            {
                // Every effect called from Show receives addHp false; the healing colours are
                // reached only through ShowOurSelf.
                selfHurt.Show(info.hurter.Unit, info.type, GetShowInfo(info),false,GetAttrInfo(info));
            }
            else
            {
                if (info.hurter.Type == UnitType.Hero)
                {
                    //BOSS友军不飘，但土拨鼠和友军的召唤物受击反馈不变，仍沿用伤害飘字
                    if (GlobalModule.SelfData.IsFriendly(info.hurter) || (info.hurter as MonsterData).Db.unShowHurt)
                    {
                        if (GlobalModule.SelfData.IsFriendly(info.hurter))
                        {
                            selfHurt.Show(info.hurter.Unit, info.type, GetShowInfo(info),false,GetAttrInfo(info));
                            return;
                        }
                        else if((info.hurter as MonsterData).Db.unShowHurt)
                        {
                            // A set unShowHurt flag on the hurter's monster record suppresses the
                            // number entirely.
                            return;
                        }
                    }
                }
                //自己的召唤物和自己释放技能造成的伤害 白色\紫色
                if (info.caster!=null && !info.caster.Released)
                {
                    //排除友军造成的伤害
                    if ((info.caster.Type == UnitType.Hero && GlobalModule.SelfData.IsFriendly(info.caster)))
                    {
                        // Damage from a friendly hero caster is not shown at all.
                        return;
                    }
                    else if (info.caster.IsOurSelf || GlobalModule.SelfData.IsFriendly(info.caster))
                    {
                        //召唤物作为攻击者
                        if (info.caster.Type == UnitType.Summon)
                        {
                            // A summon on our side as the caster always gets the pet style,
                            // whatever the type flags are.
                            petCasterHitEffect.Show(info.hurter.Unit, info.type, GetShowInfo(info),false,GetAttrInfo(info));
                            return;
                        }
                        //暴击\闪避\招架\buff 的受击对象有特殊的飘字样式
                        bool isSpecial = (info.type & HurtType.DODGE)>0 || (info.type & HurtType.BLOCKING)>0 ||
                                         (info.type & HurtType.CRITICAL)>0 ||
                                         (info.type & HurtType.CRIT_HIGHEST)>0 || (info.type & HurtType.CRIT_HIGH)>0 ||
                                         (info.type & HurtType.CRIT)>0 || (info.type & HurtType.BUFF)>0;
                        // Example: our hero lands a hit of type CRIT_HIGH (1024), so isSpecial is
                        // true and HasTypeHurtEffect shows it; plain MUST (1) falls through to
                        // selfCasterHitEffect.
                        if (isSpecial)
                        {
                            newHurtEffect.Show(info.hurter.Unit, info.type, GetShowInfo(info),false,GetAttrInfo(info));
                            return;
                        }
                        selfCasterHitEffect.Show(info.hurter.Unit, info.type, GetShowInfo(info),false,GetAttrInfo(info));
                        return;
                    }
                }

                // Reached when no earlier branch returned, for example a hit from an enemy caster,
                // or one with a null or released caster.
                hurt.Show(info.hurter.Unit, info.type, GetShowInfo(info),false,GetAttrInfo(info));
            }
        }

        /// <summary>
        /// Unlike Show, the caller supplies the text and hurtAdd passes through, so this path can
        /// show healing colours. Empty text, hidden hurt or an off-camera hurter show nothing.
        /// caster is read whenever hurter is not our own side, so it must be non-null then. If
        /// neither caster check matches, nothing is shown.
        /// </summary>
        public void ShowOurSelf(UnitData hurter, UnitData caster, string hurtText,bool hurtAdd,int hurtType=HurtType.MUST,string attrExt="")
        {
           
                if (!activeManager.ShowHurt)
                {
                    return;
                }
                if (String.IsNullOrEmpty(hurtText))
                {
                    return;
                }
               
                if (!hurter.InCamera)
                {
                    return;
                }

                if (hurter.IsOurSelf)
                {
                    selfHurt.Show(hurter.Unit, hurtType, hurtText,hurtAdd,attrExt);
                }
                else if (caster.IsSelf)
                {
                    selfCasterHitEffect.Show(hurter.Unit, hurtType, hurtText,hurtAdd,attrExt);
                }
                else if (caster.IsOurSelf)
                {
                    petCasterHitEffect.Show(hurter.Unit, hurtType, hurtText,hurtAdd,attrExt);
                }

        }

        /// <summary>
        /// Needs a body transform and an on-camera unit. A missing record, or one with neither
        /// float text nor icon, shows nothing. Style 1 uses the pet variant and any other style the
        /// standard one.
        /// </summary>
        public void ShowPassiveEffect(UnitBase unit, int passiveEffectId)
        {
            if (unit.Body.Trans!=null&&unit.InCamera)
            { 
                PassiveEffectDB db = DB.Get<PassiveEffectDB>(passiveEffectId);
                if (db == null || (String.IsNullOrEmpty(db.floatChar) && String.IsNullOrEmpty(db.floatIcon)))
                {
                    return;
                }
                if (db.style == 1)
                {
                    petPassiveEffect.Show(unit, db);
                }
                else
                {
                    passiveEffect.Show(unit, db);
                }
            }
        }
        
        private string GetAttrInfo(HurtInfo info)
        {
            // An attribute icon is produced only for nonzero damage with a positive fiveHurt.
            if (info.hurt !=0 && info.fiveHurt != null && info.fiveHurt > 0)
            {
                int wuxing = 0;
                // The element comes from the hero race record or the monster record; other unit
                // kinds keep 0 and get an icon only if WuXing.IsCorrect accepts it.
                if (info.hurter is HeroData)
                {
                    wuxing = (info.hurter as HeroData).RaceDB.wuxing;
                }
                else if (info.hurter is MonsterData)
                {
                    wuxing = (info.hurter as MonsterData).Db.wuxing;
                }

                if (WuXing.IsCorrect(wuxing))
                {
                    // Because fiveHurt is already positive here, this maps through GetBeWeaken;
                    // the mapped value is validated again before it becomes an icon.
                    wuxing = info.fiveHurt > 0 ? WuXingRule.GetBeWeaken(wuxing) : WuXingRule.GetWeaken(wuxing);
                }
                if (WuXing.IsCorrect(wuxing))
                {
                    return UIUtil.GetAttrIcon(wuxing);
                }
            }

            return string.Empty;
        }

        private string GetShowInfo(HurtInfo info)
        {
            // The ?? operator turns a null formatted value into an empty string.
            return info.hurt.ToString(2) ?? "";
        }
    }
}
