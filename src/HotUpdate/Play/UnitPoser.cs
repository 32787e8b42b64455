/*
 * Displays a hero model with weapons on its own layer. LoadHeroAssets loads the body model from
 * ModelDB, then fills or clears the two weapon pendants from WeaponDB. The behavior starts only
 * when the body load reports completion through OnLoaded. The body is made active at build time,
 * and Asset keeps the last requested model id.
 */
namespace HotUpdate.Play
{
    public class UnitPoser : UnitBase
    {
        public int Asset { get; private set; }

        public override int DefaultLayer => 28;

        public void LoadHeroAssets(int model, int weapon)
        {
            LoadUnitModel(model);
            LoadHeroWeapon(weapon);
        }

        /// <summary>
        /// Asset is stored even when no ModelDB row exists, and in that case nothing is reloaded.
        /// Pendants are removed before the new body loads, and the model effect row shares the
        /// model's id.
        /// </summary>
        public void LoadUnitModel(int asset)
        {
            Asset = asset;
            var db = DB.Get<ModelDB>(asset);
            if (db != null)
            {
                pendants.Remove();
                body.StaticShadowScale = db.shadowScale;
                body.Load($"Model/Prefab/{db.model}", AnimatorController.GetControllerPath(db), OnLoaded, db.isSpine);

                var effectDB = DB.Get<ModelEffectDB>(asset);
                if (effectDB != null)
                {
                    body.ShowModelEffect(effectDB.effects);
                }
            }
        }

        protected override void InitComponent()
        {
            body = AddComponent<UnitBody>();
            body.SetActive(true, true);
            pendants = AddComponent<UnitPendants>();
            animator = AddComponent<UnitAnimator>();

            body.SetLayer(DefaultLayer);

            if (stateMachine == null)
            {
                stateMachine = new PoserStateMachine();
                stateMachine.Initialize(this);
            }
            if (behavior == null)
            {
                var bv = new PoserBehavior();
                bv.SetUnit(this);
                bv.Initialize();
                behavior = bv;
            }
        }

        /// <summary>
        /// A weapon id indexes both WeaponDB and ModelEffectDB; effects go to the left slot and
        /// effects1 to the right. An empty path clears its slot, and a missing weapon row clears
        /// both slots.
        /// </summary>
        private void LoadHeroWeapon(int weapon)
        {
            var db = DB.Get<WeaponDB>(weapon);
            if (db != null)
            {
                var effectDB = DB.Get<ModelEffectDB>(weapon);
                // 武器1
                if (!string.IsNullOrEmpty(db.weaponL))
                {
                    pendants.Update(UnitPendantType.WeaponL, $"Model/Weapon/Prefab/{db.weaponL}", true);
                    if (effectDB != null && effectDB.effects != null)
                    {
                        pendants.ShowModelEffect(UnitPendantType.WeaponL, effectDB.effects);
                    }
                }
                else
                {
                    pendants.Remove(UnitPendantType.WeaponL);
                }
                // 武器2
                if (!string.IsNullOrEmpty(db.weaponR))
                {
                    pendants.Update(UnitPendantType.WeaponR, $"Model/Weapon/Prefab/{db.weaponR}", true);
                    if (effectDB != null && effectDB.effects1 != null)
                    {
                        pendants.ShowModelEffect(UnitPendantType.WeaponR, effectDB.effects1);
                    }
                }
                else
                {
                    pendants.Remove(UnitPendantType.WeaponR);
                }
            }
            else
            {
                pendants.Remove(UnitPendantType.WeaponL);
                pendants.Remove(UnitPendantType.WeaponR);
            }
        }

        /// <summary>
        /// Body load callback, so the behavior never starts before the model is loaded.
        /// </summary>
        private void OnLoaded()
        {
            behavior.Start();
        }
    }
}
