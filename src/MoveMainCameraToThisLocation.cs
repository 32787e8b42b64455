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
        mainCamera.transform.localScale = originalLocalScale = transform.localScale;
        mainCamera.transform.rotation = originalRotation = transform.rotation;
        mainCamera.transform.position = originalPosition = transform.position;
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
