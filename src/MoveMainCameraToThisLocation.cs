/*
 * Either tags its own camera as the main camera or, when m_IsSolo is false, moves the existing
 * main camera to this object's transform and deactivates this object. The camera's original scale,
 * rotation and position are saved in Awake and restored on whatever Camera.main is when this
 * component is destroyed.
 */
using UnityEngine;

public class MoveMainCameraToThisLocation : MonoBehaviour
{
    [SerializeField] public bool m_IsSolo = true;
    private Vector3 originalLocalScale;
    private Quaternion originalRotation;
    private Vector3 originalPosition;

    private void Awake()
    {
        if (m_IsSolo)
        {
            transform.GetComponent<Camera>().tag = "MainCamera";
            return;
        }
        var mainCamera = Camera.main;
        originalLocalScale = mainCamera.transform.localScale;
        originalRotation = mainCamera.transform.rotation;
        originalPosition = mainCamera.transform.position;
        mainCamera.transform.localScale = transform.localScale;
        mainCamera.transform.rotation = transform.rotation;
        mainCamera.transform.position = transform.position;
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        var mainCamera = Camera.main;
        if (mainCamera != null)
        {
            mainCamera.transform.localScale = originalLocalScale;
            mainCamera.transform.rotation = originalRotation;
            mainCamera.transform.position = originalPosition;
        }
    }
}
