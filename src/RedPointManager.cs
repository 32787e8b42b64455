using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// 红点管理器
/// 
/// 每个红点有唯一的key，UI面板注册自己的红点对象，
/// 当数据变化时外部系统调用SetRedPointState(key, state)通知对应的红点刷新显示。
/// key以.分隔表示父子关系，如"A.B"是"A"的子红点。
/// </summary>
public class RedPointManager
{
    private static RedPointManager instance;
    public static RedPointManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RedPointManager();
            }
            return instance;
        }
    }

    private Dictionary<string, IUIRedPoint> redPointDic = new Dictionary<string, IUIRedPoint>();

    // 【红点状态管理】
    // 每个红点默认不显示，需要调用SetRedPointState才会显示
    private Dictionary<string, Dictionary<string, bool>> redPointStateDic = new Dictionary<string, Dictionary<string, bool>>();
    private Dictionary<string, int> redPointCountDic = new Dictionary<string, int>();

    /// <summary>
    /// 初始化红点系统
    /// 清除所有已注册的红点对象以及红点状态和数量数据
    /// </summary>
    public void Init()
    {
        redPointDic.Clear();

        // 清空红点状态数据
        redPointStateDic.Clear();
        redPointCountDic.Clear();
    }

    /// <summary>
    /// 添加红点
    /// 参数规范：key表示红点唯一名字，uiRedPoint代表红点对象
    /// </summary>
    /// <param name="key"></param>
    /// <param name="uiRedPoint"></param>
    public void AddRedPoint(string key, IUIRedPoint uiRedPoint)
    {
        redPointDic[key] = uiRedPoint;
    }
	
    /// <summary>
    /// 移除红点
    /// </summary>
    /// <param name="key"></param>
    public void RemoveRedPoint(string key)
    {
        if (!redPointDic.ContainsKey(key))
        {
            return;
        }
        redPointDic.Remove(key);
    }

    #region 红点相关
    /// <summary>
    /// 获取某个红点的状态(红点父子关系以.隔开，如A为父，A.A, A.B 为A的子红点)
    /// 返回值记录了某一红点的状态，true为红点需要显示，false无需显示
    /// </summary>
    /// <param name="key">红点的key</param>
    /// <returns></returns>
	public bool GetRedPointState(string key)
	{
        if (!redPointStateDic.ContainsKey(key))
        {
            return false;
        }
		return redPointStateDic[key].Values.Contains(true);
	}

    /// <summary>
    /// 获取红点需要显示的数量
    /// </summary>
    /// <param name="key">红点的key</param>
    /// <returns></returns>
	public int GetRedPointCount(string key)
	{
		if (!redPointCountDic.ContainsKey(key))
		{
			return 0;
		}
		return redPointCountDic[key];
	}

    /// <summary>
    /// 设置Key对应的红点状态，并连带更新其所有父红点
    /// 红点命名规则满足父子关系，例如，A、A.A、A.A.A、A.A.B、A.C、A.C.A表示，A有2个子节点，A.A有2个子节点，A.C有1个子节点，子节点State发生改变时，改变Key之中的所有父节点
    /// </summary>
    /// <param name="key">红点的key</param>
    /// <param name="state">红点的显示状态</param>
    /// <param name="count">需要显示的红点数量 默认0</param>
    public void SetRedPointState(string key,bool state,int count = 0)
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        // The count is stored only for this exact key. Ancestors get no count, and each call
        // overwrites it, with 0 by default.
        redPointCountDic[key] = count;
        if (!redPointStateDic.ContainsKey(key))
        {
            redPointStateDic[key] = new Dictionary<string, bool>();
        }
        redPointStateDic[key][key] = state;
        // Only registered dots are refreshed. AddRedPoint does not push the stored state, so a dot
        // registered later shows nothing until the next SetRedPointState on its key or a
        // descendant.
        if (redPointDic.ContainsKey(key))
        {
            redPointDic[key].SetRedPointState(GetRedPointState(key));
        }
        // "A.B.C" splits into three parts, so the loop visits the ancestors "A.B" and then "A",
        // each after its child. The key itself was already handled above.
        string[] keyArr = key.Split('.');
        if (keyArr.Length > 1)
        {
            for (int i = keyArr.Length - 2; i >= 0; i--)
            {
                string rootKey = string.Join(".", keyArr, 0, i + 1);
                if (!redPointStateDic.ContainsKey(rootKey))
                {
                    redPointStateDic[rootKey] = new Dictionary<string, bool>();
                }
                // An ancestor's own entry starts false and changes only with SetRedPointState on its
                // own key, so a child's state never overwrites it.
                redPointStateDic[rootKey].TryAdd(rootKey, false);
                // Each ancestor keeps one entry per direct child: the child's own state, true while
                // any of its entries is true. For example, after A.B.C=true, A.B.D=true, then
                // A.B.C=false, A.B still shows through A.B.D, so A keeps {A:false, A.B:true} and shows.
                redPointStateDic[rootKey][rootKey+"."+keyArr[i + 1]] = GetRedPointState(rootKey+"."+keyArr[i + 1]);
                if (redPointDic.ContainsKey(rootKey))
                {
                    redPointDic[rootKey].SetRedPointState(GetRedPointState(rootKey));
                }
            }
        }
    }
    #endregion
}
