/*
 * Holds one platform's anchor points, filled from child names when the component is reset in the
 * editor: opponent slots, drop areas, and the player's own slot and drop area.
 */
using cfg;
using System.Collections.Generic;
using UnityEngine;

public class ChallengeMatchSceneUIRegion : MonoBehaviour
{
    public List<Transform> posTran;
    public List<RectTransform> posTranRect;
    public Transform myself;
    public RectTransform myselfRect;

    void Reset()
    {
        Init();
    }
    void Init()
    {
        myself = transform.Find("myself");

        Transform myself1 = transform.Find("myself (1)");
        if(myself1)
        {
            myselfRect = myself1.GetComponent<RectTransform>();
        }

        int count = transform.childCount;
        // Children named 1, 2, 3 and so on become slots, each with an optional "N (1)" drop area;
        // the scan stops at the first missing number and appends to the existing lists.
        for (int i = 1; i < count; i++)
        {
            Transform next = transform.Find(i.ToString());
            Transform nextRect = transform.Find(i.ToString() + " (1)");
            if (nextRect != null)
            {
                posTranRect.Add(nextRect.GetComponent<RectTransform>());
            }
            if (next != null)
            {
                posTran.Add(next);
            }
            else
            {
                break;
            }
        }
    }
}
