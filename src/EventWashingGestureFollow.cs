/*
 * Moves the gesture marker toward each requested point at a constant speed. It shows the marker,
 * then hides it again once displayTime seconds pass with no new request.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 洗船事件手势跟随
/// </summary>
public class EventWashingGestureFollow : MonoBehaviour
{
    [SerializeField] public float displayTime;
    private float remainingTime;

    public void SetFollowPosition(Vector3 position, float speed)
    {
        // Duration is distance over speed, e.g. 120 units away at speed 60 gives a 2-second linear
        // move.
        float duration = Vector3.Distance(gameObject.transform.position, position) / speed;
        // Killing earlier tweens lets a new target replace an unfinished move.
        gameObject.transform.DOKill();
        gameObject.transform.DOMove(position, duration).SetEase(Ease.Linear);

        // Each request restarts the countdown that Update uses to hide the marker.
        remainingTime = displayTime;
        
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    private void Update()
    {
        if (remainingTime > 0)
        {
            remainingTime -= Time.deltaTime;
            
            if (remainingTime <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
