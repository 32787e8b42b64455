/*
 * Drives one stackable block in the building game: a 2D rigidbody whose linear and angular
 * acceleration are sampled every physics step, so IsCurrentBlockStill can compare its motion
 * against config thresholds. InitHangingBlock or InitRecordBlock must run before any
 * config-dependent member. Both gather the block's grandchild objects as furniture. The hanging
 * path also shrinks them to zero so that PlayFurnitureAnimation can grow them back later.
 * Collisions publish a sound event and, for a falling block, a one-time first-collision event,
 * while Drop and Rest change the state.
 */
using asap.core;
using cfg;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Game;

public class Block : MonoBehaviour
{
    /// <summary>
    /// Furniture objects sit exactly this many levels below the block root, that is, they are its
    /// grandchildren.
    /// </summary>
    int targetDepth = 2;
    private Rigidbody2D _rb;
    private BoxCollider2D _bc;
    public BlockState State = BlockState.Hanging;
    private bool _freezable = false;
    private Tables _tables;
    private InfiniteBuildingConf _cfg;

    public int Idx;
    public IEventAggregator EventAggregator;

    private List<Furniture> _furnitureList;

    public bool Freezable => _freezable;
    public Rigidbody2D Rb => _rb;

    /// <summary>
    /// Reads the block's height from the construction table row for Idx; an Idx missing from the
    /// table logs an error and yields 0.
    /// </summary>
    public float Height
    {
        get
        {
            if (_tables.TbConstructionUnits.DataMap.ContainsKey(Idx))
            {
                return _tables.TbConstructionUnits[Idx].Height;
            }
            else
            {
                Debug.LogError($"Block index {Idx} is not in the table.");
                return 0f;
            }
        }
    }
    public float Width => _bc.size.x;
    /// <summary>
    /// Top edge of the collider in world y: the position plus the local offset plus half the local
    /// size, with no rotation or scale applied.
    /// </summary>
    public float WorldHeight => transform.position.y + _bc.offset.y + _bc.size.y / 2;

    /// <summary>
    /// True only when all four readings are within their thresholds; the acceleration terms come
    /// from the latest FixedUpdate.
    /// </summary>
    public bool IsCurrentBlockStill => (Rb.velocity.magnitude <= _cfg.blockFreezeVelocity
                                        && Mathf.Abs(Rb.angularVelocity) <= _cfg.blockFreezeAngularVelocity
                                        && _acc.magnitude <= _cfg.blockFreezeAcc
                                        && Mathf.Abs(_angularAcc) <= _cfg.blockFreezeAngularAcc);

    public int FallPoint => _tables.TbConstructionUnits[Idx].FallPoint;
    public int StackPoint => _tables.TbConstructionUnits[Idx].StackPoint;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody2D>();
        _bc = GetComponent<BoxCollider2D>();
        _tables = GContext.container.Resolve<Tables>();
    }

    private Vector2 previousVelocity;
    private Vector2 _acc;
    public Vector2 Acc => _acc;

    private float previousAngularVelocity;
    private float _angularAcc;
    public float AngularAcc => _angularAcc;

    void Start()
    {
        // Seeds the previous readings so the first FixedUpdate differences against real values
        // rather than zero.
        previousAngularVelocity = _rb.angularVelocity;
        previousVelocity = _rb.velocity;
    }

    void FixedUpdate()
    {
        // Finite difference over one physics step: a velocity going from (0,-1) to (0,-1.2) with
        // fixedDeltaTime 0.02 gives (0,-10).
        _acc = (_rb.velocity - previousVelocity) / Time.fixedDeltaTime;
        _angularAcc = (_rb.angularVelocity - previousAngularVelocity) / Time.fixedDeltaTime;

        // 更新上一个速度
        previousVelocity = _rb.velocity;
        previousAngularVelocity = _rb.angularVelocity;
    }

    public void InitHangingBlock(BlockState s, int idx, IEventAggregator ea, InfiniteBuildingConf config)
    {
        State = BlockState.Hanging;

        // Furniture scales are recorded here before the loop below zeroes them, so the recorded
        // values are the sizes animated back to.
        _furnitureList = new List<Furniture>();
        GetFurnitures(transform, 0, _furnitureList);

        State = s;
        Idx = idx;
        EventAggregator = ea;
        _cfg = config;

        foreach (Furniture f in _furnitureList)
        {
            SetFurnitureScale(f, 0);
        }
    }

    /// <summary>
    /// Gathers furniture at its current scale without zeroing it, and sets neither State, Idx nor
    /// the event aggregator.
    /// </summary>
    public void InitRecordBlock(InfiniteBuildingConf config)
    {
        _cfg = config;

        _furnitureList = new List<Furniture>();
        GetFurnitures(transform, 0, _furnitureList);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // 用触碰到的block的hashcode组合出来一个碰撞声id，保证同样的碰撞场景只触发一次碰撞声
        int hashcode1=gameObject.GetHashCode();
        int hashcode2=collision.gameObject.GetHashCode();
        // Ordering the two hash codes lets both blocks in a contact build the same key, so hash
        // codes 42 and 7 give "742" from either side.
        if (hashcode1 > hashcode2)
        {
            int tmp = hashcode1;
            hashcode1 = hashcode2;
            hashcode2 = tmp;
        }
        string uniqueCollisionSoundKey = $"{hashcode1}{hashcode2}";
        EventAggregator.Publish<EventInfiniteBuildingCollisionSound>(new EventInfiniteBuildingCollisionSound(uniqueCollisionSoundKey));
        // Once _freezable is set it never clears, so the first-collision event fires at most once
        // per block, and only if the block was Free at that moment.
        if (!_freezable && State == BlockState.Free)
        {
            EventAggregator.Publish<EventInfiniteBuildingFirstCollision>(new EventInfiniteBuildingFirstCollision(this));
        }
        _freezable = true;
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        
    }

    /// <summary>
    /// Depth-first walk: a branch shallower than targetDepth with no children adds nothing, and
    /// anything deeper is never reached.
    /// </summary>
    void GetFurnitures(Transform parent, int currentDepth, List<Furniture> result)
    {
        if (currentDepth == targetDepth)
        {
            result.Add(new Furniture(parent.gameObject, parent.gameObject.transform.localScale));
            return;
        }
        else
        {
            foreach (Transform tr in parent)
            {
                GetFurnitures(tr, currentDepth + 1, result);
            }
        }
    }

    void SetFurnitureScale(Furniture f, float scale)
    {
        // Objects whose name starts with B999_glass keep their scale because they are animated
        // through emission instead.
        if (!f.Go.name.StartsWith("B999_glass"))
        {
            f.Go.transform.localScale = f.TargetScale * scale;
        }
    }

    // InfiniteBuildingBlock调用，所有block落到地面后播放动画
    public void PlayFurnitureAnimation()
    {
        foreach (Furniture f in _furnitureList)
        {
            if (f.Go.name.StartsWith("B999_glass"))
            {
                StartCoroutine(GlassTransfer(f));
            }
            else
            {
                // DOTween scales the object back to its recorded size over a random duration
                // between the x and y of the range.
                f.Go.transform.DOScale(f.TargetScale, Random.Range(_cfg.animationDurationRange.x, _cfg.animationDurationRange.y));
            }
        }
    }

    IEnumerator GlassTransfer(Furniture f)
    {
        // Waits the longest scale duration (y) so the glow starts after scaling ends, then fades
        // emission from black to glassColor over z seconds; Color.Lerp clamps t, so the final
        // frame lands on glassColor.
        yield return new WaitForSeconds(_cfg.animationDurationRange.y);
        Material mat = f.Go.GetComponent<MeshRenderer>().material;
        float timer = 0f;
        while (timer <= _cfg.animationDurationRange.z)
        {
            timer += Time.deltaTime;
            mat.SetColor("_EmissionColor", Color.Lerp(Color.black, _cfg.glassColor, timer / _cfg.animationDurationRange.z));
            yield return null;
        }
    }

    // 玩家满减发光触发
    public void LitBlock()
    {
        // Sets glass emission straight to glassColor, with no fade.
        foreach (Furniture f in _furnitureList)
        {
            if (f.Go.name.StartsWith("B999_glass"))
            {
                f.Go.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", _cfg.glassColor);
            }
        }
    }

    public void Drop()
    {
        State = BlockState.Free;
        // Zero drag lets the released block fall without damping.
        Rb.drag = 0f;
    }

    public void Rest()
    {
        State = BlockState.Resting;
    }

    /// <summary>
    /// Pairs a furniture object with the local scale it had when it was collected.
    /// </summary>
    private class Furniture
    {
        public readonly GameObject Go;
        public readonly Vector3 TargetScale;

        public Furniture(GameObject go, Vector3 targetScale)
        {
            Go=go;
            TargetScale=targetScale;
        }
    };
}
