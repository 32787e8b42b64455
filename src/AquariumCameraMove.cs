/*
 * Rotates the camera by mouse drag within limits and picks fish by click. Pressing records the
 * start angles and the fish under the pointer. Dragging eases the camera toward a clamped target
 * rotation. Releasing tweens back to the rotation captured in Awake and reports the fish if it is
 * still under the pointer. Init must run before the first press, because press and drag read
 * fishingAquariumAct.
 */
using DG.Tweening;
using UnityEngine;

public class AquariumCameraMove : MonoBehaviour
{
    private int layerMask;             // 射线作用对象 对应于Inspector面板中Layer部分你想让射线照射到的游戏物体的对应层 
    private Vector3 initialRotation;
    private float dragCameraScale = 0.03f;
    private float duration = 0.65f;

    /* video 相机方向 */
    private Vector3 _curMousePos;
    private Vector3 _offsetEuler;

    private Quaternion targetRotation;

    private Vector2 cameraOffset;

    private Quaternion startRot;
    private FishingAquariumAct fishingAquariumAct;

    private void Awake()
    {
        layerMask = 1 << LayerMask.NameToLayer("fish");// 射线照射对象的层级   
        startRot = transform.rotation;
    }

    public void Init(Vector2 cameraOffset, FishingAquariumAct fishingAquariumAct)
    {
        this.fishingAquariumAct = fishingAquariumAct;
        this.cameraOffset = cameraOffset;
    }

    /// <summary>
    /// Wraps an angle from 0–360 into the range above -180 up to 180: 270 becomes -90, 90 stays 90,
    /// and 0 stays 0.
    /// </summary>
    private float CheckAngle(float value)
    {
        float angle = value - 180;
        if (angle > 0)
        {
            return angle - 180;
        }

        return angle + 180;
    }

    GameObject curClick;
    private void LateUpdate()
    {
        if (Input.GetMouseButtonDown(0) && this.fishingAquariumAct.CanDragMove())
        {
            // Kills any running return tween so it does not fight the new drag.
            transform.DOKill(false);
            _curMousePos = Input.mousePosition;
            _offsetEuler = Vector3.zero;

            initialRotation = transform.rotation.eulerAngles;
            initialRotation.x = CheckAngle(initialRotation.x);
            initialRotation.y = CheckAngle(initialRotation.y);

            targetRotation = transform.rotation;
            curClick = SelectTarget();
        }
        else if (Input.GetMouseButton(0) && this.fishingAquariumAct.CanDragMove())
        {
            Vector3 deltaMove = Input.mousePosition - _curMousePos;
            // Moves of 5 pixels or less add up until they pass the threshold, because _curMousePos
            // only updates once a move is applied.
            if (deltaMove.magnitude > 5)
            {
                _offsetEuler.x -= deltaMove.y * dragCameraScale;
                _offsetEuler.y += deltaMove.x * dragCameraScale;

                Vector3 target = initialRotation + _offsetEuler;
                // cameraOffset.x limits pitch and cameraOffset.y limits yaw, each symmetric around
                // zero in absolute angles rather than relative to the start.
                target.x = Mathf.Clamp(target.x, -cameraOffset.x, cameraOffset.x);
                target.y = Mathf.Clamp(target.y, -cameraOffset.y, cameraOffset.y);
                target.z = 0;

                // Writing the clamped offset back means a drag past a limit builds up no hidden
                // offset, so reversing direction responds at once.
                _offsetEuler = target - initialRotation;

                targetRotation = Quaternion.Euler(target);

                _curMousePos = Input.mousePosition;
            }
            // Each frame eases 20% toward the target and snaps to it once within 0.1 degrees.
            transform.rotation = Quaternion.Angle(targetRotation, transform.rotation) > 0.1f
                ? Quaternion.Lerp(transform.rotation, targetRotation, 0.2f)
                : targetRotation;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // The release branch does not check CanDragMove, so the return tween and the click
            // check still run when dragging is disallowed.
            transform.DORotateQuaternion(startRot, duration);
            GameObject t = SelectTarget();
            // A click counts only if press and release hit the same collider, so a drag that ends
            // on another fish or on nothing selects nothing.
            if (t != null && t == curClick)
            {
                AquariumFishBase fish = curClick.GetComponentInParent<AquariumFishBase>();
                fishingAquariumAct.OnClickFish(fish.slotData.index);
                curClick = null;
            }
        }
    }

    /// <summary>
    /// 用射线检测鱼
    /// </summary>
    private GameObject SelectTarget()
    {
        // Casts from Camera.main and hits only colliders on the "fish" layer within 100 units.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out RaycastHit hit, 100f, layerMask))
        {
            return hit.collider.gameObject;
        }
        return null;
    }
}
