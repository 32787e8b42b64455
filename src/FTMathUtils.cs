/*
 * Random and integer helpers: splitting a total into random positive parts, rounding down to a
 * multiple and picking an index by weights. Each weighted pick builds running sums of the weights,
 * draws a number below the total and returns the first index whose sum exceeds it. The three
 * overloads differ only in their random source and weight type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FtMathUtils
{
    //如何将number随机分配为count个数
    public static bool RandomSplit(int number, int count, out List<int> res)
    {
        res = new List<int>();
        if (number < count || number <=0 || count <= 0)
        {
            return false;
        }
        // 0 plus count-1 distinct cut points drawn from 1..number-1 (Range excludes its max) split
        // the total. For number 10 and count 3, cuts {0,3,7} give 3, 4, 3. Every part is at least
        // 1, and the parts sum to number.
        HashSet<int> temp = new HashSet<int> {0};
        while (temp.Count < count)
        {
            temp.Add(Random.Range(1, number));
        }

        List<int> temp2 = temp.OrderBy(e => e).ToList();
        for (var i = 1; i < temp2.Count; i++)
        {
            res.Add(temp2[i] - temp2[i-1]);
        }
        res.Add(number - temp2[temp2.Count-1]);
        return res.Count == count;
    }
    
    //将num按baseNum的倍数向下取整，不足一倍时取baseNum
    public static bool ScaleByBase(int num, int baseNum, out int res)
    {
        // res stays baseNum for invalid input and for num at or below baseNum: (7,10) gives 10,
        // while (25,10) gives 20.
        res = baseNum;
        if (num <= 0 || baseNum <=0)
        {
            return false;
        }
        if (num <= baseNum)
        {
            return true;
        }

        res = num / baseNum * baseNum;
        return true;
    }

    public static int GetRandomIdxFromWeightList(IEnumerable<int> weightList)
    {
        List<int> weightListSum = new List<int>();
        int sum = 0;
        foreach (var weight in weightList)
        {
            sum += weight;
            weightListSum.Add(sum);
        }
        
        // Requires a non-empty list. Weights 2,0,3 give sums 2,2,5: draws 0-1 pick index 0 and
        // draws 2-4 pick index 2, so zero weights are never chosen. A zero total draws 0 and falls
        // through to the last index.
        var randomNum = Random.Range(0, weightListSum[weightListSum.Count-1]);
        for (var i = 0; i < weightListSum.Count; i++)
        {
            if (randomNum < weightListSum[i])
            {
                return i;
            }
        }

        return weightListSum.Count - 1;
    }

    /// <summary>
    /// 使用随机数生成器根据权重列表获取随机索引
    /// </summary>
    /// <param name="rng">随机数生成器</param>
    public static int GetRandomIdxFromWeightList(IEnumerable<int> weightList, System.Random rng)
    {
        List<int> weightListSum = new List<int>();
        int sum = 0;
        foreach (var weight in weightList)
        {
            sum += weight;
            weightListSum.Add(sum);
        }
        
        var randomNum = rng.Next(0, weightListSum[weightListSum.Count-1]);
        for (var i = 0; i < weightListSum.Count; i++)
        {
            if (randomNum < weightListSum[i])
            {
                return i;
            }
        }

        return weightListSum.Count - 1;
    }

    /// <summary>
    /// 使用随机数生成器根据权重列表获取随机索引
    /// </summary>
    /// <param name="rng">随机数生成器</param>
    public static int GetRandomIdxFromWeightList(IEnumerable<float> weightList, System.Random rng)
    {
        List<float> weightListSum = new List<float>();
        double sum = 0;
        foreach (var weight in weightList)
        {
            sum += weight;
            weightListSum.Add((float)sum);
        }
        
        var randomNum = rng.NextDouble() * weightListSum[weightListSum.Count-1];
        for (var i = 0; i < weightListSum.Count; i++)
        {
            if (randomNum < weightListSum[i])
            {
                return i;
            }
        }

        // Covers a draw that float rounding leaves at or above the last running sum.
        return weightListSum.Count - 1;
    }
}
