/*
 * Drives an on-screen joystick that aims an area spell and shows its indicator on the ground.
 * Start binds to a touch inside the joystick's rect and subscribes OnUpdate to the Update event.
 * Each frame, CheckMove clamps the knob (center) within radius, Calculate turns the knob offset
 * into a point within spell range, and DrawSkillArea places the indicator. When the touch ends or
 * vanishes, or the caster is released, DoEnd unsubscribes, frees the effect and calls callback
 * with the aimed point. Stop and Release end without calling back.
 */
using System;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SkillAreanRocker
    {
        /// <summary>
        /// Scale divisors: a circle radius of 4, or a rectangle side of 2, maps to scale 1 on that
        /// axis.
        /// </summary>
        const float CIRCLE = 4;

        const float RECTANG = 2;

        /// <summary>
        /// Added to the indicator's y whenever it is positioned.
        /// </summary>
        public float heightOffset = 0.1f;

        private readonly EventModule eventModule;

        private readonly Camera uiCamera;

        /// <summary>
        /// Set to true in the constructor; Start and OnUpdate read touches only when it is set.
        /// </summary>
        private readonly bool isMobile;

        private Transform transform;

        private Transform center;

        /// <summary>
        /// Knob travel limit in the parent's local units. It also divides knob distance to give the
        /// fraction of spell range.
        /// </summary>
        private readonly float radius;

        private Action<Vector2> callback;

        private RectTransform parent;

        private Rect rect;

        private SpellBaseDB spell;

        private UnitBase caster;

        /// <summary>
        /// Aimed point in 2D world coordinates. Vector2.zero doubles as "not set": Start draws
        /// nothing for it, and it is cleared after each callback.
        /// </summary>
        private Vector2 position;

        private Vector2 direction;

        private Effect effect;

        /// <summary>
        /// Indicator shift along direction, parsed from spell.area when the effect is created and
        /// reset to 0 by Start.
        /// </summary>
        private float offset;

        /// <summary>
        /// True until the finger first moves 5 units from the joystick, so a plain press does not
        /// aim.
        /// </summary>
        private bool first;

        /// <summary>
        /// Tracked touch; a fingerId of -1 means none.
        /// </summary>
        private Touch finger;

        /// <summary>
        /// When nonzero, directions whose dot with it is &lt;= 0 are ignored, which keeps the aim
        /// within 90 degrees of this vector.
        /// </summary>
        private Vector2 lockForward = Vector2.zero;

        private readonly CameraManager cm;

        public SkillAreanRocker(Transform transform, Transform center, float radius, Action<Vector2> callback)
        {
            this.transform = transform;
            this.center = center;
            this.radius = radius;
            this.callback = callback;
            rect = transform.GetComponent<RectTransform>().rect;
            parent = transform.parent.GetComponent<RectTransform>();
            uiCamera = Singleton<UIController>.Ins.UiCamera;
            eventModule = Singleton<EventModule>.Ins;
            cm = Singleton<CameraManager>.Ins;
            isMobile = true;
        }

        public void SetLockForward(Vector2 forward)
        {
            lockForward = forward;
        }

        /// <summary>
        /// Set before Start. If Start finds no finger, it calls back with this point at once.
        /// </summary>
        public void SetInitialPosition(Vector2 position)
        {
            this.position = position;
        }

        /// <summary>
        /// On touch devices with no qualifying finger, the callback fires immediately with the
        /// preset position and nothing is subscribed. Otherwise a nonzero preset position draws the
        /// indicator, aimed from the caster toward it, before any movement.
        /// </summary>
        public void Start(SpellBaseDB spell, UnitBase caster)
        {
            if (isMobile)
            {
                finger = GetFinger();

                if (finger.fingerId == -1)
                {
                    callback(position);
                    position = (Vector2)Vector3.zero;
                    return;
                }
            }

            this.spell = spell;
            this.caster = caster;
            offset = 0;
            first = true;

            if (position != Vector2.zero)
            {
                direction = (position - caster.Body.Position2D).normalized;

                DrawSkillArea();
            }

            // OnUpdate runs every frame until DoEnd removes it.
            eventModule.WatchEvent(EventUnityType.Update,OnUpdate);
        }

        /// <summary>
        /// spell is null once DoEnd has run, so a repeated Stop does nothing; no callback is made.
        /// </summary>
        public void Stop()
        {
            if (spell != null)
                DoEnd(false);
        }

        /// <summary>
        /// Call this last, because a later Start or DoEnd would use the cleared references.
        /// </summary>
        public void Release()
        {
            if (spell != null)
                DoEnd(false);

            transform = null;
            center = null;
            callback = null;
            parent = null;
        }

        /// <summary>
        /// Returns a Touch with fingerId -1 when nothing qualifies, which Start treats as "no finger".
        /// </summary>
        private Touch GetFinger()
        {
            Vector2 position;
            var rect = transform.GetComponent<RectTransform>();
            var touches = Input.touches;
            for (int i = 0, cnt = touches.Length; i < cnt; i++)
            {
                position = touches[i].position;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, position, uiCamera, out position);

                // Only touches inside this control's own rect, in its local coordinates, that have
                // not ended qualify; the first such touch wins.
                if (this.rect.Contains(position) && touches[i].phase != TouchPhase.Ended)
                {
                    return touches[i];
                }
            }

            return new Touch { fingerId = -1 };
        }

        /// <summary>
        /// Ends with a callback when touches stop, or when the tracked finger ends. It also ends
        /// when the caster is gone, and position is zeroed first, so that callback gets zero.
        /// Began, Stationary and Moved update the aim. A Canceled phase, or a frame where the
        /// tracked finger is absent while others are down, changes nothing.
        /// </summary>
        private void OnUpdate()
        {
            if (caster == null || caster.Released)
            {
                position = (Vector2)Vector3.zero;
                DoEnd(true);
                return;
            }

            if (isMobile)
            {
                if (Input.touchCount == 0)
                {
                    DoEnd(true);
                    return;
                }

                var touches = Input.touches;
                Touch touch;

                for (int i = 0, cnt = touches.Length; i < cnt; i++)
                {
                    touch = touches[i];

                    if (touch.fingerId == finger.fingerId)
                    {
                        if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                        {
                            finger = touch;
                            CheckMove();
                            return;
                        }

                        if (touch.phase == TouchPhase.Ended)
                        {
                            DoEnd(true);
                            return;
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes first so no further OnUpdate runs, then recentres the knob and frees the
        /// indicator. position is cleared only after the callback, so the callback sees the aimed
        /// point.
        /// </summary>
        private void DoEnd(bool needCallback)
        {
            eventModule.RemoveEvent(EventUnityType.Update, OnUpdate);
            center.localPosition = Vector3.zero;
            spell = null;
            caster = null;

            if (effect != null)
            {
                effect.Release();
                effect = null;
            }

            if (needCallback)
                callback(position);

            position = (Vector2)Vector3.zero;
        }

        /// <summary>
        /// Converts the finger into the parent's local space and measures from this control's
        /// localPosition. Example with radius 100: a finger 60 right of it puts the knob at (60,0).
        /// A finger at (200,0) is scaled by 100/200 to (100,0). An unchanged knob skips
        /// recalculation.
        /// </summary>
        private void CheckMove()
        {
            Vector2 fpos;

            if (isMobile)
            {
                fpos = finger.position;
            }
            else
            {
                fpos = Input.mousePosition;
            }

            RectTransformUtility.ScreenPointToLocalPointInRectangle(parent, fpos, uiCamera, out fpos);

            float distance = Vector2.Distance(fpos, transform.localPosition);

            if (first && distance < 5)
                return;

            first = false;

            Vector3 final;

            if (distance < radius)
            {
                final = new Vector3(fpos.x - transform.localPosition.x, fpos.y - transform.localPosition.y, 0);
            }
            else
            {
                final = (new Vector3(fpos.x, fpos.y, 0) - transform.localPosition) * radius / distance;
            }

            if (center.localPosition == final)
                return;

            center.localPosition = final;
            center.localEulerAngles = new Vector3(0, 0, CalculateDirection(final));

            Calculate();
        }

        /// <summary>
        /// Angle of v2 in degrees from the +x axis, in (-180, 180]. Acos gives 0 to 180, 57.29578
        /// converts radians to degrees, and negative y flips the sign. Example: (0,-1) gives -90.
        /// </summary>
        float CalculateDirection(Vector2 v2)
        {
            float d = Mathf.Sqrt(Mathf.Pow(v2.x, 2) + Mathf.Pow(v2.y, 2));
            float radin = Mathf.Acos(v2.x / d);
            float direction = radin * 57.29578f;
            if (v2.y < 0)
            {
                direction = 0 - direction;
            }
            else if (v2.y == 0 && v2.x < 0)
            {
                direction = 180;
            }
            return direction;
        }

        /// <summary>
        /// Direction comes from the knob's normalized offset through MoveUtil.GetDirection. Knob
        /// distance over radius scales the spell range. Example: the knob 50 out of radius 100 with
        /// range 8 aims 4 units from the caster. A direction rejected by lockForward keeps the
        /// previous aim.
        /// </summary>
        private void Calculate()
        {
            Vector2 final = new Vector2(center.localPosition.x, center.localPosition.y);
            final = MoveUtil.GetDirection(final.normalized);

            if (lockForward != Vector2.zero && Vector2.Dot(final, lockForward) <= 0)
                return;

            direction = final;
            float distance = Vector3.Distance(center.localPosition, Vector3.zero) / radius;
            distance = distance * spell.GetRange(caster);
            position = caster.Body.Position2D + (direction * distance);

            DrawSkillArea();
        }

        /// <summary>
        /// Mouse aiming takes the cursor's offset from the bottom centre of the screen. The
        /// camera's rotation turns it into world space, flattened to xz. Distance is that offset
        /// over screen height, times spell range. Example: a 1080-pixel-high screen with the cursor
        /// 540 pixels from the anchor gives half the range.
        /// </summary>
        private void CheckMoveAtPC()
        {
            Vector2 final = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));

            if (final.magnitude > 0)
            {
                Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                Vector2 screenPos = new Vector2(Screen.width * 0.5f, 0);
                final = mousePos - screenPos;
                Vector3 nomal = cm.CameraTrans.TransformDirection(final.x, 0, final.y);
                nomal *= final.magnitude;
                final = new Vector2(nomal.x, nomal.z).normalized;

                if (lockForward != Vector2.zero && Vector2.Dot(final, lockForward) <= 0)
                    return;

                direction = final;
                float distance = Vector2.Distance(mousePos, screenPos) / Screen.height;
                distance = distance * spell.GetRange(caster);
                position = caster.Body.Position2D + (direction * distance);

                DrawSkillArea();
            }
        }

        /// <summary>
        /// Creates the indicator on first use and retries on later calls if creation failed. Self
        /// spells, and Position spells with OriginalCastRange 0, stay where InitEffect placed them.
        /// Others follow position shifted by offset along direction. Rectangles are also turned to
        /// face direction.
        /// </summary>
        private void DrawSkillArea()
        {
            if (effect == null)
                InitEffect();

            if (effect == null)
                return;

            if (spell.areaType == SkillAreaType.Circle)
            {
                if (spell.Type != SpellType.Self && (spell.Type != SpellType.Position || (spell as PositionSpellDB).OriginalCastRange > 0))
                {
                    var pos = position;

                    if (offset != 0)
                        pos += direction * offset;

                    var p = MapTools.ToPosition3D(pos);
                    p.y += heightOffset;
                    effect.Position = p;
                }
            }
            else if (spell.areaType == SkillAreaType.Rectangle)
            {
                if (spell.Type != SpellType.Self && (spell.Type != SpellType.Position || (spell as PositionSpellDB).OriginalCastRange > 0))
                {
                    var pos = position;

                    if (offset != 0)
                        pos += direction * offset;

                    var p = MapTools.ToPosition3D(pos);
                    p.y += heightOffset;
                    effect.Position = p;
                }

                effect.Rotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.y), Vector3.up);
            }
        }

        /// <summary>
        /// Any other areaType leaves effect null, so DrawSkillArea draws nothing.
        /// </summary>
        private void InitEffect()
        {
            if (spell.areaType == SkillAreaType.Circle)
            {
                DrawCircle();
            }
            else if (spell.areaType == SkillAreaType.Rectangle)
            {
                DrawRectangle();
            }
        }

        /// <summary>
        /// spell.area is "radius" or "radius=offset", integers divided by 50. Example: "200=100"
        /// gives radius 4, offset 2 and scale 4 / CIRCLE = 1.
        /// </summary>
        private void DrawCircle()
        {
            EffectDB ad = DB.Get<EffectDB>(1000309);

            if (ad == null)
                return;

            string[] strs = spell.area.Split('=');
            float radius = int.Parse(spell.area.Split('=')[0]) / 50.0f;

            if (strs.Length > 1)
            {
                offset = int.Parse(strs[1]) / 50.0f;
            }

            effect = Singleton<EffectModule>.Ins.Take();
            effect.Reuse = EffectReuseType.Stop;
            effect.Parent = Container.EffectRoot;

            // Spells centred on the caster are placed only here, using the direction held at this
            // moment; DrawSkillArea does not move them.
            if (spell.Type == SpellType.Self || (spell.Type == SpellType.Position && (spell as PositionSpellDB).OriginalCastRange == 0))
            {
                Vector3 position;

                if (offset != 0)
                {
                    position = MapTools.ToPosition3D(caster.Body.Position2D + offset * direction);
                }
                else
                {
                    position = caster.Body.Position3D;
                }

                position.y += heightOffset;
                effect.Position = position;
            }

            effect.SetScale(radius / CIRCLE);
            effect.Play(ad.asset, 6000f);
        }

        /// <summary>
        /// spell.area is "length=width" or "length=width=offset", each divided by 50, and needs at
        /// least two fields. The offset is reduced by half the length. Example: "400=100=400" gives
        /// length 8, width 2, offset 8 - 4 = 4 and scale (1, 1, 4).
        /// </summary>
        private void DrawRectangle()
        {
            EffectDB ad = DB.Get<EffectDB>(1000303);

            if (ad == null)
                return;

            string[] strs = spell.area.Split('=');
            float length = int.Parse(strs[0]) / 50.0f;
            float width = int.Parse(strs[1]) / 50.0f;

            if (strs.Length >= 3)
            {
                offset = int.Parse(strs[2]) / 50.0f;
                offset -= length * 0.5f;
            }

            Vector3 scale = new Vector3(width / RECTANG,1, length / RECTANG);
            effect = Singleton<EffectModule>.Ins.Take();
            effect.Reuse = EffectReuseType.Stop;
            effect.Parent = Container.EffectRoot;

            if (spell.Type == SpellType.Self || (spell.Type == SpellType.Position && (spell as PositionSpellDB).OriginalCastRange == 0))
            {
                Vector3 position;

                if (offset != 0)
                {
                    position = MapTools.ToPosition3D(caster.Body.Position2D + offset * direction);
                }
                else
                {
                    position = caster.Body.Position3D;
                }

                position.y += heightOffset;
                effect.Position = position;
            }

            effect.SetScale(scale);

            effect.Play(ad.asset, 6000f);
        }
    }
}
