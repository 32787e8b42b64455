/*
 * Routes ExplosionClick events to one of three effect players, chosen by the clicked item's
 * DiggingType. Init subscribes to the event and Reset disposes that subscription. Between the two,
 * every click reaches OnExplosion, which maps RowClear, ColumnClear and BombClear to an enum value
 * and plays the matching shared instance.
 */
using System;
using System.Collections.Generic;
using asap.core;
using Game;
using Script.RuntimeScript.ExplosionEffect;
using Script.RuntimeScript.GameLogic;
using UniRx;

namespace Script.RuntimeScript.ExplosionEffect
{
    public class ExplosionManager
    {
        /// <summary>
        /// One instance per enum value serves every item of that kind, so any state an effect keeps
        /// is shared between explosions.
        /// </summary>
        private Dictionary<ExplosionEnum, IExplosion> ExplosionDic;
        private CompositeDisposable _disposable = new ();
        
        public ExplosionManager()
        {
            ExplosionDic = new()
            {
                { ExplosionEnum.Row, new Effect.RowExplosion() },
                { ExplosionEnum.Col, new Effect.ColExplosion() },
                { ExplosionEnum.Bomb, new Effect.BombExplosion() }
            };
        }

        public void Init()
        {
            AddEvent();
        }

        public void Reset()
        {
            CleanEvent();
        }

        private void AddEvent()
        {
            GContext.OnEvent<ExplosionClick>().Subscribe(OnExplosion).AddTo(_disposable);
        }

        private void CleanEvent()
        {
            _disposable.Dispose();
        }

        private void OnExplosion(ExplosionClick param)
        {
            var specialEventItem = param.effect as SpecialEventItem;
            var explosionType = specialEventItem.Data.Config.DiggingType;
            // Types are tested in this order: Row, then Column, then Bomb. Any other DiggingType
            // returns without playing anything.
            if (!(explosionType is cfg.RowClear))
            {
                if (!(explosionType is cfg.ColumnClear))
                {
                    if (!(explosionType is cfg.BombClear))
                    {
                        return;
                    }
                    else
                    {
                        CastExplosion(ExplosionEnum.Bomb, specialEventItem);
                    }
                }
                else
                {
                    CastExplosion(ExplosionEnum.Col, specialEventItem);
                }
            }
            else
            {
                CastExplosion(ExplosionEnum.Row, specialEventItem);
            }
        }
        
        private void CastExplosion(ExplosionEnum explosionType, SpecialEventItem item)
        {
            // The constructor fills all three enum values that OnExplosion can pass, so the error
            // branch is reached only if an entry is removed.
            if (ExplosionDic.TryGetValue(explosionType, out IExplosion explosion))
            {
                explosion.Play(item);
            }
            else
            {
                UnityEngine.Debug.LogError("explosion type not found!");
            }
        }
    }
}
