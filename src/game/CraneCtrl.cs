/*
 * Moves the crane that carries blocks in infinite building. Init copies per-height tuning columns
 * from the height event table plus config values, and the caller then drives PlayerCtrlFixedUpdate
 * each physics step, which accelerates the rigidbody toward x = 0 so it swings side to side and
 * redraws the two cables. AttachJoints hangs a block on two distance joints, and DropBlockAndRise
 * releases it and lifts the crane. Descend brings the crane back down, and ResetPosition centres
 * it above the focus. Every tuning value is picked by comparing the building level with the
 * table's height thresholds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using DG.Tweening;
using game;
using UnityEngine;
using UnityEngine.Events;
using GameCore;
using cfg;
using asap.core;

namespace game
{
    public class CraneCtrl : MonoBehaviour
    {
        DistanceJoint2D _djL, _djR;

        [SerializeField] private Rigidbody2D _rb;
        Vector2 _craneAnchorOffset;
        Vector2 _direction = Vector2.zero;

        float _driftOffset, _craneCycleHalfDistance, _blockAnchorCoefficient, _lineThickness, _blockDepth;

        Block _currentBlock;

        bool _maxDistanceOnly;

        bool _hasAutoDistance;

        /// <summary>
        /// Set by Kick and consumed by the next PlayerCtrlFixedUpdate, so a kick is applied exactly
        /// once.
        /// </summary>
        bool _needKicking;

        Transform _focus;

        public Rigidbody2D Rb => _rb;

        /// <summary>
        /// The actual time to finish a full cycle:
        ///  From X-axis direction of focus (where the hook starts),
        /// to rightmost, to leftmost, to rightmost, to back.
        /// The coefficient 4 comes from that.
        /// </summary>
        float CraneAcc
        {
            // With a quarter-cycle time t, a body starting from rest covers the half distance d in
            // time t when a = 2d/t². For a cycle time of 4 and d = 2, t = 1 and the acceleration
            // is 4.
            get
            {
                float onceTime = GetDataByIBLvl<float>(_data.Lvl, _LvlThresh, _craneCycleTime) / 4;
                return 2 * _craneCycleHalfDistance / onceTime / onceTime;
            }
        }

        float CraneMaxSpeed
        {
            get
            {
                // The speed a·t = 2d/t is reached after accelerating over the quarter cycle; with
                // t = 1 and d = 2 it is 4.
                float onceTime = GetDataByIBLvl<float>(_data.Lvl, _LvlThresh, _craneCycleTime) / 4;
                return 2 * _craneCycleHalfDistance / onceTime;
            }
        }

        /// <summary>
        /// Parallel lists with one entry per height event row, all sharing the same index.
        /// </summary>
        List<int> _LvlThresh;
        List<float> _craneHeightRise;
        List<float> _craneHeightDescend;
        List<float> _craneCycleTime;
        List<float> _craneRiseTime;

        InfiniteBuildingData _data;

        // Component holders
        [SerializeField] private LineRenderer _lineL, _lineR;

        TbConstructionHeightEvent _tableHeightEvent;

        /// <summary>
        /// Used as the duration of both the rise and the descend tweens.
        /// </summary>
        float CraneRiseTime => GetDataByIBLvl<float>(_data.Lvl, _LvlThresh, _craneRiseTime);

        IEventAggregator _eventAggregator;

        /// <summary>
        /// Init with data
        /// </summary>
        public void Init(InfiniteBuildingConf config, Transform focus, InfiniteBuildingData data, IEventAggregator ea)
        {
            _eventAggregator = ea;

            // The lists are rebuilt on every Init, so calling it again does not append duplicates.
            _tableHeightEvent = GContext.container.Resolve<Tables>().TbConstructionHeightEvent;
            _craneCycleTime = new List<float>();
            _LvlThresh = new List<int>();
            _craneHeightRise = new List<float>();
            _craneHeightDescend = new List<float>();
            _craneRiseTime = new List<float>();

            // Row order becomes threshold order, and GetDataByIBLvl expects Height to ascend.
            foreach (var item in _tableHeightEvent.DataList)
            {
                _craneCycleTime.Add(item.CraneCycleTime);
                _LvlThresh.Add(item.Height);
                _craneHeightRise.Add(item.CraneHeightRise);
                _craneHeightDescend.Add(item.CraneHeightToFocus);
                _craneRiseTime.Add(item.CraneRiseTime);
            }

            _craneCycleHalfDistance = config.craneCycleHalfDistance;
            _craneAnchorOffset = config.craneAnchorOffset;
            _blockAnchorCoefficient = config.blockAnchorCoefficient;
            _maxDistanceOnly = config.maxDistanceOnly;
            _hasAutoDistance = config.hasAutoDistance;
            _driftOffset = config.blockDriftOffset;
            _lineThickness = config.craneLineThickness;
            _blockDepth = config.blockDepth;
            _focus = focus;
            _data = data;

            _lineL.startWidth = _lineL.endWidth = _lineR.startWidth = _lineR.endWidth = _lineThickness;
        }

        /// <summary>
        /// Used to gradually increase the velocity of the crane, and trigger the dragging event when the
        /// crane is near the two ends of half cycle distance.
        /// </summary>
        public void PlayerCtrlFixedUpdate()
        {
            // The direction always points toward x = 0, which makes the crane oscillate around the
            // centre.
            if (_rb.position.x < 0)
            {
                _direction = Vector2.right;
            }
            else
            {
                _direction = Vector2.left;
            }

            if (_needKicking)
            {
                _needKicking = false;
                // Kick speed falls linearly from full speed at x = 0 to zero at ±half distance.
                // For example, x = d/2 gives half of the maximum speed, and Lerp clamps positions
                // beyond d to zero.
                _rb.velocity = Mathf.Lerp(0, CraneMaxSpeed, 1 - Mathf.Abs(_rb.position.x) / _craneCycleHalfDistance) * _direction;
            }
            // Constant acceleration toward the centre is added each fixed step.
            _rb.velocity += CraneAcc * Time.fixedDeltaTime * _direction;

            // Destroyed joints compare equal to null through Unity's overloaded operator, so cable
            // redraw stops after a drop.
            if (_djL != null && _djR != null && _lineL != null && _lineR != null &&
                _lineL.gameObject.activeSelf && _lineR.gameObject.activeSelf && _currentBlock != null)
            {
                SetJointPosition();
            }
        }

        /// <summary>
        /// Set the crane drifting start moving in fixed update.
        /// </summary>
        public void Kick()
        {
            _needKicking = true;
        }

        /// <summary>
        /// Create joints on the crane and connect anchors to the block
        /// </summary>
        public void AttachJoints(Block block)
        {
            // Each call adds two new joints without removing earlier ones; DropBlockAndRise
            // removes them through a zero break force.
            _currentBlock = block;
            _djL = gameObject.AddComponent<DistanceJoint2D>();
            _djR = gameObject.AddComponent<DistanceJoint2D>();

            // Only logs; execution continues with whatever was created.
            if (_djL == null || _djR == null || _lineL == null || _lineR == null)
            {
                Debug.LogError($"Components not generated for {gameObject}");
            }

            _lineL.gameObject.SetActive(true);
            _lineR.gameObject.SetActive(true);
            SetJointPosition();

            // Crane anchors are mirrored across x, so offset (0.5, 1) gives (-0.5, 1) and (0.5,
            // 1).
            _djL.anchor = new Vector2(-_craneAnchorOffset.x, _craneAnchorOffset.y);
            _djR.anchor = _craneAnchorOffset;
            _djL.connectedBody = block.Rb;
            _djR.connectedBody = block.Rb;
            // Block anchors sit at local height block.Height, spread by the coefficient; width 2
            // with coefficient 0.8 gives x = ±0.8.
            _djL.connectedAnchor = new Vector2(-block.Width * _blockAnchorCoefficient / 2, block.Height);
            _djR.connectedAnchor = new Vector2(block.Width * _blockAnchorCoefficient / 2, block.Height);
            _djL.maxDistanceOnly = _maxDistanceOnly;
            _djR.maxDistanceOnly = _maxDistanceOnly;
            _djL.autoConfigureDistance = _hasAutoDistance;
            _djR.autoConfigureDistance = _hasAutoDistance;
            // Destroy as the break action is what lets DropBlockAndRise remove the joints by
            // zeroing their break force.
            _djL.breakAction = _djR.breakAction = JointBreakAction2D.Destroy;
            if (!_hasAutoDistance)
            {
                // The distance is the hypotenuse of the half anchor spread and the drift offset:
                // spread 0.8 and drift 0.6 give sqrt(0.64 + 0.36) = 1.
                float dist = Mathf.Sqrt(block.Width * 0.5f * _blockAnchorCoefficient * (block.Width * 0.5f * _blockAnchorCoefficient)
                            + _driftOffset * _driftOffset);
                _djL.distance = dist;
                _djR.distance = dist;
            }
        }

        /// <summary>
        /// Break the joints then drop the block, and let crane rise.
        /// </summary>
        public IEnumerator DropBlockAndRise()
        {
            _eventAggregator.Publish(new EventInfiniteBuildingPlayAudio("BlockFall"));
            _eventAggregator.Publish(new EventInfiniteBuildingPlayAudio("CraneRise"));

            // Clearing the block stops the cable redraw in PlayerCtrlFixedUpdate.
            _currentBlock = null;
            _rb.velocity = Vector2.zero;
            // A zero break force breaks the joints on the next physics step, and waiting for that
            // fixed update lets them go before the rise starts.
            _djL.breakForce = 0;
            _djR.breakForce = 0;
            _lineL.gameObject.SetActive(false);
            _lineR.gameObject.SetActive(false);

            yield return new WaitForFixedUpdate();

            float riseHeight = GetDataByIBLvl<float>(_data.Lvl, _LvlThresh, _craneHeightRise);
            // The rise tween is started but not awaited, so the coroutine ends right after
            // starting it.
            _rb.DOMoveY(_focus.position.y + riseHeight, CraneRiseTime);
        }

        /// <summary>
        /// Sets the position of the crane to the start position.
        /// This should only used same time with AttachJoints(), like the first block dropping in every cycle.
        /// </summary>
        public void ResetPosition()
        {
            // The crane is centred at x = 0 at the current level's rise height above the focus, at
            // block depth on z.
            transform.position = new Vector3(0
                , _focus.position.y + GetDataByIBLvl<float>(_data.Lvl, _LvlThresh, _craneHeightRise)
                , _blockDepth);
        }

        /// <summary>
        /// Descends back to focus height.
        /// </summary>
        /// <returns></returns>
        public async Task Descend()
        {
            _eventAggregator.Publish(new EventInfiniteBuildingPlayAudio("CraneDescend"));
            // Awaited so the caller resumes only once the crane has reached the descend height.
            await _rb.DOMoveY(_focus.position.y + GetDataByIBLvl<float>(_data.Lvl, _LvlThresh, _craneHeightDescend)
                    /*NOTE:ADJUST: The distance which crane should descend to be back to focus height.*/
                    , CraneRiseTime)
                .AsyncWaitForCompletion();
        }

        private void SetJointPosition()
        {
            // Crane anchors are offset by translation only, while block anchors are rotated by the
            // block rigidbody's angle in degrees.
            Vector3 anchorLocalL = gameObject.transform.position + (Vector3)_djL.anchor;
            Vector3 anchorLocalR = gameObject.transform.position + (Vector3)_djR.anchor;
            Vector3 connectAnchorLocalL = _currentBlock.transform.position +
                                            Quaternion.AngleAxis(_currentBlock.Rb.rotation, Vector3.forward) * _djL.connectedAnchor;
            Vector3 connectAnchorLocalR = _currentBlock.transform.position +
                                            Quaternion.AngleAxis(_currentBlock.Rb.rotation, Vector3.forward) * _djR.connectedAnchor;

            _lineL.SetPositions(new Vector3[] { anchorLocalL, connectAnchorLocalL });
            _lineR.SetPositions(new Vector3[] { anchorLocalR, connectAnchorLocalR });
        }

        /// <summary>
        /// Returns the entry of the band the level falls in. With thresholds [0, 10, 20] and data
        /// [a, b, c], level 5 gives a, 10 gives b and 25 gives c, and levels below the first
        /// threshold also get a. With mismatched counts it returns default(T). With empty lists the
        /// final index is -1 and the access throws.
        /// </summary>
        private T GetDataByIBLvl<T>(int lvl, List<int> lvlThresh, List<T> dataList)
        {
            if (lvlThresh.Count != dataList.Count)
            {
                Debug.LogError($"lvlTresh count {lvlThresh.Count} does not" +
                                $"match dataList count {dataList.Count}");
                return default(T);
            }

            for (int i = 0; i < lvlThresh.Count - 1; i++)
            {
                if (lvl < lvlThresh[i + 1])
                {
                    return dataList[i];
                }
            }
            return dataList[dataList.Count - 1];
        }
    }
}
