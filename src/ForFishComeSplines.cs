/*
 * Loads an addressable spline set as a sibling of this object, then moves the fish along its
 * splines with SplineAnimate. FishComeMove plays a randomly chosen approach spline. FishEatMove,
 * if a spline is already playing, stops it, tweens the fish to the eat spline whose first knot is
 * nearest, waits, and then plays that spline through UIEatMove. Both move methods do nothing until
 * LoadSplines has finished, because they return early while fishComeSplines is null. SetPosY keeps
 * the fish and the spline root at one shared height.
 */
using DG.Tweening;
using LitJson;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Splines;

public class FishCome : MonoBehaviour
{
    public Animator animator;
    public SplineAnimate ssplineAnimate;
    public Transform FishAnimationRoot;

    GameObject splinesRoot;
    FishComeSplines fishComeSplines;
    float posY;

    private void Awake()
    {
        // Stays off until a move method assigns a container and enables it.
        ssplineAnimate.enabled = false;
    }

    public async void LoadSplines(string splinesRootName)
    {
        splinesRoot = await Addressables.InstantiateAsync(splinesRootName,transform.parent).Task;
        // Applying posY here means a height set by SetPosY before loading finished still takes
        // effect.
        splinesRoot.transform.localPosition = Vector3.up*posY;
        fishComeSplines = splinesRoot.GetComponent<FishComeSplines>();
    }

    public void SetPosY(float y)
    {
        posY = y;
        Vector3 p = transform.position;
        transform.position = new Vector3(p.x, y, p.z);
        if (splinesRoot != null)
            splinesRoot.transform.position = new Vector3(0, y, 0);
    }
    public void FishComeMove(float speed)
    {
        if (fishComeSplines!=null )
        {
            SplineContainer[] splineContainers = fishComeSplines.splineContainers;
            if (splineContainers == null || splineContainers.Length < 1)
            {
                return;
            }
            ssplineAnimate.MaxSpeed = speed;
            // The integer overload of Random.Range excludes its maximum, so the index runs from 0
            // to Length-1.
            ssplineAnimate.Container = splineContainers[Random.Range(0, splineContainers.Length)];
            ssplineAnimate.enabled = true;
            ssplineAnimate.Restart(true);
            ssplineAnimate.Play();
        }
    }  

    public float UIEatMove(float speed, SplineContainer splineContainer)
    {
        ssplineAnimate.MaxSpeed = speed;
        ssplineAnimate.Container = splineContainer;
        ssplineAnimate.enabled = true;
        ssplineAnimate.Restart(false);
        ssplineAnimate.Play();
        // Travel time in seconds: a spline 12 units long at speed 3 gives 4.
        return splineContainer.CalculateLength() / speed;
    }
    public async Task FishEatMove(float speed)
    {
        if (fishComeSplines != null)
        {
            SplineContainer[] splineContainers = fishComeSplines.UIEatSplines;
            if (splineContainers == null || splineContainers.Length < 1)
            {
                return;
            }

            SplineContainer sc;
            if (ssplineAnimate.IsPlaying)
            {
                FishComeStop();
                Vector3 p = transform.position;
                sc = splineContainers[0];
                // Position of the first knot of the container's first spline, in the container's
                // local space.
                Vector3 startv = (Vector3)sc[0][0].Position;
                float minDis = Vector3.Distance(startv, p);
                for (int i = 1; i < splineContainers.Length; i++)
                {
                    SplineContainer splineContainer = splineContainers[i];
                    Vector3 startv2 = (Vector3)splineContainer[0][0].Position;
                    float d = Vector3.Distance(startv2, p);
                    if (d < minDis)
                    {
                        minDis = d;
                        sc = splineContainer;
                        startv = startv2;
                    }
                }
                // Moves the chosen start into world space by adding only the root's translation.
                startv += fishComeSplines.transform.position;
                Quaternion qua =  Quaternion.LookRotation(transform.position - startv);
                // At constant speed, 6 units at speed 2 takes 3 seconds.
                float time = minDis / speed;
                transform.DORotateQuaternion(qua,0.1f);
                transform.DOMove(startv, time);
                await new WaitForSeconds(time);
            }
            else
            {
                sc= splineContainers[UnityEngine.Random.Range(0, splineContainers.Length)];
            }

            float time2 = UIEatMove(speed, sc);
            // Caps the wait at 4 seconds; the spline animation keeps running after the wait ends.
            if (time2 > 4f)
                time2 = 4f;
            await new WaitForSeconds(time2);
        }
    }

    public void FishComeStop()
    {
        animator.Play("Idle01");
        ssplineAnimate.enabled = false;
    }

}

public class FishComeSplines : MonoBehaviour
{
    /// <summary>
    /// Approach paths that FishComeMove picks from at random.
    /// </summary>
    public SplineContainer[] splineContainers;

    /// <summary>
    /// Eat paths that FishEatMove picks from, nearest first or at random.
    /// </summary>
    public SplineContainer[] UIEatSplines;
}
