/*
 * Drives a set of Cinemachine cameras around a building from touch input: a fixed virtual camera
 * plus free-look cameras, with one enabled at a time. A SwitchVirtualCameraEvent picks the camera
 * and turns dragging on or off. While dragging, Update reads touches every frame. One finger
 * orbits the first free-look camera. Two moving fingers switch to the second free-look camera, and
 * the gesture is sorted into twist (horizontal orbit), pinch (vertical axis) or parallel drag
 * (pan). Panning swaps in the cameraMove object and slides lookAt inside a box set by two boundary
 * transforms, and lifting all fingers hands control back to the free-look camera.
 */
using System;
using Cinemachine;
using UnityEngine;
using asap.core;
using UniRx;
using UnityEngine.Playables;
using DG.Tweening;

/// <summary>
/// 各个游客小屋拍摄镜头
/// </summary>
public class BuildingCameraController : MonoBehaviour
{
    // 镜头移动方式
    private string inputAxisXName = "Mouse X";
    private string inputAxisYName = "Mouse Y";

    // 镜头缩放（两指远近）
    private float zoomSpeed = 0.2f;

    public CinemachineVirtualCamera cameraVirtual;
    /// <summary>
    /// Entry n-1 serves camera index n; Update only drives entries 0 and 1.
    /// </summary>
    public CinemachineFreeLook[] cameraFreeLook;

    /// <summary>
    /// Active camera: 0 means cameraVirtual, n means cameraFreeLook[n-1]; the default 0 matches
    /// what Start enables.
    /// </summary>
    private int index;
    private CinemachineVirtualCameraBase currentCamera;
    /// <summary>
    /// Finger positions from the last processed frame; they are overwritten only when a gesture
    /// step is applied, so small moves build up against them.
    /// </summary>
    private Vector2[] lastTouchPositions = new Vector2[2];
    private Vector2[] currentTouchPositions = new Vector2[2];
    private float lastTouchDistance;
    private float currentTouchDistance;
    private Vector2 circle;
    private Vector2 touchDelta0;
    private Vector2 touchDelta1;
    private Vector2 currentDelta0;
    private Vector2 currentDelta1;
    private float signedAngle0;
    private float signedAngle1;
    private float angle0;
    private float angle1;
    public Transform lookAt;
    public GameObject cameraMove;
    public Transform boundary1;
    public Transform boundary2;
    private Vector3 minVec;
    private Vector3 maxVec;
    /// <summary>
    /// Measured in screen pixels, since it is compared with distances between Touch positions.
    /// </summary>
    public float touchTwoThreshold = 50f;
    /// <summary>
    /// Set on the first moving two-finger frame and cleared when all fingers lift; while it is set,
    /// one-finger orbiting is ignored.
    /// </summary>
    private bool isTouchTwo = false;
    /// <summary>
    /// isMove and isTransfer lock a two-finger gesture into panning or twist/pinch until all
    /// fingers lift.
    /// </summary>
    private bool isMove = false;
    bool isTransfer = false;
    private Vector3 startPos;
    
    
    private void Start()
    {
        this.transform.Find("CameraMain").gameObject.SetActive(false);
        // Saved so that returning to camera 0 undoes any panning of lookAt.
        startPos = lookAt.localPosition;
        cameraMove.SetActive(false);
        // Pan limits are the per-axis min and max of the two boundary points, with y pinned to
        // lookAt's height; boundaries at x,z (5,-3) and (-2,4) give min (-2,-3) and max (5,4).
        minVec = new Vector3(Mathf.Min(boundary1.localPosition.x, boundary2.localPosition.x), lookAt.localPosition.y, Mathf.Min(boundary1.localPosition.z, boundary2.localPosition.z));
        maxVec = new Vector3(Mathf.Max(boundary1.localPosition.x, boundary2.localPosition.x), lookAt.localPosition.y, Mathf.Max(boundary1.localPosition.z, boundary2.localPosition.z));
        currentCamera = cameraVirtual;
        cameraVirtual.gameObject.SetActive(true);
        for(int i = 0; i < cameraFreeLook.Length; i++)
        {
            cameraFreeLook[i].gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
       
        Input.multiTouchEnabled = true;
        // The subscription is disposed in OnDisable, so events are handled only while enabled.
        disposable = GContext.OnEvent<SwitchVirtualCameraEvent>().Subscribe(OnSwitchVirtualCamera);
    }

    private void OnDisable()
    {
        Input.multiTouchEnabled = false;
        disposable?.Dispose();
        disposable = null;
    }

    void SwitchVirtualCamera(int _index)
    {
        if(index != _index)
        {
            CinemachineVirtualCameraBase _currentCamera;
            if (_index == 0)
            {
                _currentCamera = cameraVirtual;
                lookAt.localPosition = startPos;
            }
            else
            {
                _currentCamera = cameraFreeLook[_index - 1];
                // The free-look camera is placed at the outgoing camera's world position, so the
                // view starts from where it was.
                _currentCamera.transform.position = currentCamera.transform.position;
            }
            currentCamera.gameObject.SetActive(false);
            currentCamera = _currentCamera;
            currentCamera.gameObject.SetActive(true);
            if (isMove == true && _index == 0)
            {
                cameraMove.SetActive(false);
                isMove = false;
            }
        }
        index = _index;
    }
    private IDisposable disposable;
    private bool isDrag = false;
    void OnSwitchVirtualCamera(SwitchVirtualCameraEvent eventData)
    {
        isDrag = eventData.isDrag;
        // A non-drag event switches only when it targets camera 0; otherwise it just stops touch
        // handling and keeps the current camera.
        if(isDrag || eventData.type == 0)
        {
            SwitchVirtualCamera(eventData.type);
        }
    }

    private void Update()
    {
        if (isDrag == false)
        {
            return;
        }
        if (Input.touchCount == 1)
        {
            // One-finger orbiting applies only to the first free-look camera, and not during a
            // two-finger gesture.
            if (index == 1)
            {
                if (isTouchTwo == false)
                {
                    cameraFreeLook[index - 1].m_XAxis.m_InputAxisValue = Input.GetAxis(inputAxisXName);
                    cameraFreeLook[index - 1].m_YAxis.m_InputAxisValue = Input.GetAxis(inputAxisYName);
                }
            }
        
        }
        else if (Input.touchCount == 2)
        {
            
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                currentTouchPositions[0] = Input.GetTouch(0).position;
                currentTouchPositions[1] = Input.GetTouch(1).position;
                // Starting a gesture copies the current positions into the last ones, so its first
                // frame shows zero movement.
                if (isTouchTwo == false)
                {
                    isTouchTwo = true;
                    lastTouchPositions[0] = currentTouchPositions[0];
                    lastTouchPositions[1] = currentTouchPositions[1];
                }

                // Summed finger travel beyond the threshold switches to the second free-look
                // camera; with 50, moves of 30 and 25 pixels add to 55 and trigger it.
                if(((Vector2.Distance(currentTouchPositions[0], lastTouchPositions[0]) + Vector2.Distance(currentTouchPositions[1], lastTouchPositions[1])) > touchTwoThreshold) && index != 2)
                {
                    SwitchVirtualCamera(2);
                }
                // Dead zone: until a mode is locked, a finger must move at least the threshold.
                // Returning early leaves lastTouchPositions unchanged, so movement accumulates
                // across frames.
                if (isTransfer == false && isMove == false && Vector2.Distance(currentTouchPositions[0], lastTouchPositions[0]) < touchTwoThreshold && Vector2.Distance(currentTouchPositions[1], lastTouchPositions[1]) < touchTwoThreshold)
                {
                    return;
                }
               else if (index == 2)
                {
                    
                    // The midpoint of the previous positions gives each finger a radius vector.
                    // The angles between that vector and the finger's movement let TransferPOrR
                    // tell twist from pinch.
                    circle = (lastTouchPositions[0] + lastTouchPositions[1]) / 2;
                    touchDelta0 = lastTouchPositions[0] - circle;
                    touchDelta1 = lastTouchPositions[1] - circle;
                    currentDelta0 = currentTouchPositions[0] - lastTouchPositions[0];
                    currentDelta1 = currentTouchPositions[1] - lastTouchPositions[1];
                    signedAngle0 = Vector2.SignedAngle(touchDelta0, currentDelta0);
                    signedAngle1 = Vector2.SignedAngle(touchDelta1, currentDelta1);
                    angle0 = Vector2.Angle(touchDelta0, currentDelta0);
                    angle1 = Vector2.Angle(touchDelta1, currentDelta1);
                    // Finger directions more than 30 degrees apart start twist/pinch unless
                    // panning is locked; once isTransfer is set, the rest of the gesture goes
                    // here.
                    if ((Vector2.Angle(currentDelta0, currentDelta1) > 30 && isMove == false) || isTransfer == true)
                    {
                        TransferPOrR();
                    }
                    else if ((isTransfer == false && Vector2.Angle(currentDelta0, currentDelta1) < 20) || (isMove == true && Vector2.Angle(currentDelta0, currentDelta1) < 50))
                    {
                        // Panning starts below 20 degrees between finger directions and, once
                        // locked, continues up to 50 degrees.
                        Move();
                    }
                    else
                    {
                        // Between the thresholds, e.g. 25 degrees with no mode locked, the camera
                        // gets no axis input.
                        cameraFreeLook[index - 1].m_YAxis.m_InputAxisValue = 0;
                        cameraFreeLook[index - 1].m_XAxis.m_InputAxisValue = 0;
                    }
                    lastTouchPositions[0] = currentTouchPositions[0];
                    lastTouchPositions[1] = currentTouchPositions[1];
                }
            }
            else
            {
                if(index != 0)
                {
                    cameraFreeLook[index - 1].m_YAxis.m_InputAxisValue = 0;
                    cameraFreeLook[index - 1].m_XAxis.m_InputAxisValue = 0;
                } 
            }
        } else if(Input.touchCount == 0)
        {
            if(index != 0)
            {
                isTouchTwo = false;
                isTransfer = false;
                if(isMove == true)
                {
                    // Ending a pan moves the second free-look camera to cameraMove's position
                    // before re-enabling it, so the view continues from where the pan stopped.
                    cameraFreeLook[1].transform.position = cameraMove.transform.position;
                    currentCamera.gameObject.SetActive(true);
                    cameraMove.SetActive(false);
                    isMove = false;
                }
                cameraFreeLook[index - 1].m_XAxis.m_InputAxisValue = 0;
                cameraFreeLook[index - 1].m_YAxis.m_InputAxisValue = 0;
            }
            

        }
    }

    void TransferPOrR()
    {
        isTransfer = true;
        // Same-sign signed angles mean both fingers turn the same way around the midpoint.
        if(signedAngle0 * signedAngle1 > 0)
        {
            // Movement roughly perpendicular to a finger's radius (60 to 120 degrees) counts as a
            // twist and orbits horizontally.
            if((angle0 > 60 && angle0 < 120) || (angle1 > 60 && angle1 < 120))
            {
                //转动  
                float number = currentDelta0.magnitude + currentDelta1.magnitude;
                // The input is summed finger travel times zoomSpeed, signed by finger 0's turn;
                // moves of 10 and 15 pixels counterclockwise give +5.
                if (signedAngle0 > 0)
                {
                    cameraFreeLook[index - 1].m_XAxis.m_InputAxisValue = number * zoomSpeed;
                }
                else
                {
                    cameraFreeLook[index - 1].m_XAxis.m_InputAxisValue = -number * zoomSpeed;
                }
                return;
            }
        }
        // Both fingers moving toward the midpoint (over 150 degrees) or away from it (under 30) is
        // a pinch or spread, which drives the vertical axis.
        if((angle0 > 150 && angle1 > 150) || (angle0 < 30 && angle1 < 30))
        {
            //推进 拉远
            float number = 0;
           currentTouchDistance = Vector2.Distance(currentTouchPositions[0] , currentTouchPositions[1]);
            lastTouchDistance = Vector2.Distance(lastTouchPositions[0] , lastTouchPositions[1]);
            // The change in finger spacing: going from 200 to 180 pixels gives -20, an axis input
            // of -4 at 0.2.
            number = currentTouchDistance - lastTouchDistance;
            if(number < 0)
            {
                cameraFreeLook[index - 1].m_YAxis.m_InputAxisValue = number * zoomSpeed;
            }
            else
            {
                cameraFreeLook[index - 1].m_YAxis.m_InputAxisValue =  number * zoomSpeed;
            }

        }
    }
    void Move()
    {
        // The first pan frame swaps the free-look camera for cameraMove, placed at the same
        // position.
        if (isMove == false)
        {
            isMove = true;
            cameraMove.transform.position = cameraFreeLook[index  - 1].transform.position;
            cameraMove.SetActive(true);
            currentCamera.gameObject.SetActive(false);
        }
        Vector2 direction;
        // The faster finger's movement sets the pan direction.
        if (currentDelta0.magnitude > currentDelta1.magnitude)
        {
            direction = currentDelta0;
        }
        else
        {
            direction = currentDelta1;
        }

        // Screen x/y map to the main camera's local x/z, then height is dropped so panning stays
        // horizontal.
        Vector3 delta =  Camera.main.transform.TransformDirection(direction.x, 0, direction.y);
        delta.y = 0;
        // Normalising fixes the speed at 30 units per second whatever the finger speed, or 0.5 per
        // frame at 60 fps.
        lookAt.localPosition += delta.normalized * Time.deltaTime * 30;
        lookAt.localPosition = new Vector3(Mathf.Clamp(lookAt.localPosition.x, minVec.x, maxVec.x), lookAt.localPosition.y, Mathf.Clamp(lookAt.localPosition.z, minVec.z, maxVec.z));
    }
}
