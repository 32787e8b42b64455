/*
 * Widens the virtual camera's field of view on screens taller than 16:9, so the horizontal view of
 * a 16:9 screen is kept, up to aspectUpperLimit.
 */
using UnityEngine;

public class ShootingRangeCameraAspectAdjustment : MonoBehaviour
{
   [SerializeField] private float aspectUpperLimit = 2.2f;

   [SerializeField] private Cinemachine.CinemachineVirtualCamera virtualCamera;

   // Called when the script instance is being loaded
   private void Start()
   {
      if (virtualCamera == null)
      {
         Debug.LogError("No Virtual Camera found.", this);
         return;
      }

      var currentAsp = Screen.height * 1f / Screen.width;
      var currentOrtho = virtualCamera.m_Lens.FieldOfView;
      if (currentAsp < 16f / 9f)
         return;
      // Scales the tangent of half the field of view by the height-to-width ratio over 16:9,
      // capped, then doubles the angle back in degrees; 60 degrees at ratio 2.0 gives tan
      // 30·2·9/16 ≈ 0.65, about 66 degrees.
      virtualCamera.m_Lens.FieldOfView = (Mathf.Atan(Mathf.Tan(currentOrtho * 0.5f / 180 * Mathf.PI) * 9f / 16f *
                                                          (currentAsp < aspectUpperLimit ? currentAsp : aspectUpperLimit)) *
                                          180f / Mathf.PI) *
                                         2;
   }
}
