/*
 * Maps a fish's length on a ruler to a score, and back, by linear interpolation between medal
 * marks. Init builds one Medal per child of tran_medalParent. Each takes its length from the
 * child's layout and its normal and special points from two global config lists, and starts
 * loading its prefab through Addressables. IsSpecialSettlement switches all medals to their
 * special points, which both conversions read through Point. CheckIfTouchScore lights each medal's
 * glow in order as a rising length passes it.
 */
using System;
using System.Collections.Generic;
using cfg;
using DG.Tweening;
using GameCore;
using UnityEngine;
using Context = asap.core.GContext;
using UnityEngine.AddressableAssets;

public class FishingWeighBar : MonoBehaviour
{

    private Tables _tables;

    

    /// <summary>
    /// One rank mark on the ruler. Len is its ruler position, and Point returns SpPoint while the
    /// special flag is set and NormalPoint otherwise.
    /// </summary>
    [System.Serializable]
    public class Medal
    {
        public float Len;
        public float NormalPoint;
        public float SpPoint;

        public string medalName;
        public Transform Parent;

        private GameObject _go;
        public bool _isSpecalMedal;

        public float Point
        {
            get
            {
                if (!_isSpecalMedal)
                {
                    return NormalPoint;
                }

                return SpPoint;
            }
        }


        public void IsSpecialMedal(bool isSpecial)
        {
            _isSpecalMedal = isSpecial;
        }

        /// <summary>
        /// Being async void, the load finishes after the call returns, so _go stays null until
        /// then. Once _go is set, further calls create nothing.
        /// </summary>
        public async void CreateMedal()
        {
            if (_go == null)
            {
                var go = await Addressables.InstantiateAsync(medalName, Parent.GetChild(0), false).Task;
                _go = go;
            }
        }

        /// <summary>
        /// Needs the prefab to have loaded, and looks up the glow child by name inside it.
        /// </summary>
        public void ActivateVFX()
        {
            _go.transform.Find("fx_fishingreward_iconrate_glow").gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// Init must run only once per instance: Dictionary.Add throws on keys it already added, and
    /// _medals would gain a second set.
    /// </summary>
    public List<Medal> _medals = new List<Medal>();
    public Dictionary<int, string> MedalPrefabs = new Dictionary<int, string>();

    public void Init()
    {
        curMedalIndex = 0;
        MedalPrefabs.Add(0, "fishing_rate_d");
        MedalPrefabs.Add(1, "fishing_rate_c");
        MedalPrefabs.Add(2, "fishing_rate_c+");
        MedalPrefabs.Add(3, "fishing_rate_b");
        MedalPrefabs.Add(4, "fishing_rate_b+");
        MedalPrefabs.Add(5, "fishing_rate_a");
        MedalPrefabs.Add(6, "fishing_rate_a+");
        MedalPrefabs.Add(7, "fishing_rate_s");
        MedalPrefabs.Add(8, "fishing_rate_ss");
        MedalPrefabs.Add(9, "fishing_rate_sss");
        MedalPrefabs.Add(10, "fishing_rate_x");
        MedalPrefabs.Add(11, "fishing_rate_xx");
        MedalPrefabs.Add(12, "fishing_rate_xxx");


        _tables = Context.container.Resolve<Tables>();

        var nList = _tables.TbGlobalConfig.Rank;
        var specialList = _tables.TbGlobalConfig.RankForSpFish;


        // Child i is paired with prefab key i and config entry i. The holder can therefore have at
        // most 13 children, and both rank lists need at least as many entries.
        var parentChildCount = tran_medalParent.childCount;
        for (int i = 0; i < parentChildCount; i++)
        {
            Transform parent = tran_medalParent.GetChild(i);
            var rect = parent.GetComponent<RectTransform>();
            Medal medal = new Medal()
            {
                Len = rect.sizeDelta.y / 2 - rect.anchoredPosition.y,
                medalName = MedalPrefabs[i],
                NormalPoint = nList[i],
                SpPoint = specialList[i],
                Parent = parent
            };
            // Loading starts without waiting, so medals may have no object yet when Init returns.
            medal.CreateMedal();
            _medals.Add(medal);
        }
    }


    public void IsSpecialSettlement(bool isSpecial)
    {
        Debug.Log($"IsSpecialSettlement :{isSpecial}");
        foreach (var medal in _medals)
        {
            medal.IsSpecialMedal(isSpecial);
        }
    }

    /// <summary>
    /// 通过长度自动计算分数
    /// </summary>
    /// <param name="curLen"></param>
    /// <param name="isSpecialFish"></param>
    /// <returns></returns>
    public float GetPointByLen(float curLen, bool isSpecialFish = false)
    {
        Medal minLen = null;
        Medal maxLen = null;
        float curScore = 0f;
        for (int i = 0; i < _medals.Count - 1; i++)
        {
            var curMedal = _medals[i];
            var nextMedal = _medals[i + 1];

            // Uses the first medal as the upper bound at or below it; e.g. Len 10,
            // Point 100 gives 50 for length 5.
            if (curMedal.Len >= curLen && i == 0)
            {
                minLen = null;
                maxLen = curMedal;
                break;
            }

            if (curMedal.Len < curLen && nextMedal.Len >= curLen)
            {
                minLen = curMedal;
                maxLen = nextMedal;
                break;
            }

            if (nextMedal.Len <= curLen && i == _medals.Count - 2)
            {
                minLen = nextMedal;
                maxLen = null;
                break;
            }
        }

        if (minLen == null)
        {
            curScore = maxLen.Point * curLen / maxLen.Len;
            return curScore;
        }
        else if (maxLen == null)
        {
            // Beyond the last medal the score stops growing and is that medal's point plus 0.01,
            // e.g. 500 becomes 500.01.
            curScore = minLen.Point + 0.01f;
            return curScore;
        }
        else
        {
            float diffPoint = maxLen.Point - minLen.Point;
            float diffLen = maxLen.Len - minLen.Len;
            curScore = minLen.Point + diffPoint * (curLen - minLen.Len) / diffLen;
        }
        return curScore;
    }

    /// <summary>
    /// 通过分数自动计算长度
    /// </summary>
    /// <param name="curScore"></param>
    /// <returns></returns>
    public float GetLenByPoint(float curScore)
    {
        Medal minPoint = null;
        Medal maxPoint = null;
        float curLen = 0f;
        for (int i = 0; i < _medals.Count - 1; i++)
        {
            var curMedal = _medals[i];
            var nextMedal = _medals[i + 1];

            if (curMedal.Point >= curScore && i == 0)
            {
                minPoint = null;
                maxPoint = curMedal;
                break;
            }

            if (curMedal.Point < curScore && nextMedal.Point >= curScore)
            {
                minPoint = curMedal;
                maxPoint = nextMedal;
                break;
            }

            if (nextMedal.Point <= curScore && i == _medals.Count - 2)
            {
                minPoint = nextMedal;
                maxPoint = null;
                break;
            }
        }

        if (minPoint == null)
        {
            curLen = maxPoint.Len * curScore / maxPoint.Point;
            return curLen;
        }
        else if (maxPoint == null)
        {
            curLen = minPoint.Len + 0.1f;
            return curLen;
        }
        else
        {

            float diffPoint = maxPoint.Point - minPoint.Point;
            float diffLen = maxPoint.Len - minPoint.Len;
            curLen = minPoint.Len + diffLen * (curScore - minPoint.Point) / diffPoint;
        }
        return curLen;
    }


    public RectTransform rect_ruler;
    public RectTransform rect_medals;
    [SerializeField] private Transform tran_medalParent;

    /// <summary>
    /// The next medal whose glow has not fired yet. Only Init resets it.
    /// </summary>
    private int curMedalIndex;

    /// <summary>
    /// Advances at most one medal per call, with a 0.01 tolerance. A length that jumps past several
    /// medals lights them one per later call.
    /// </summary>
    public void CheckIfTouchScore(float curLen)
    {
        if (curMedalIndex < _medals.Count && curLen >= _medals[curMedalIndex].Len - 0.01f)
        {
            _medals[curMedalIndex].ActivateVFX();
            curMedalIndex++;
        }
    }

}
