using UnityEngine;

/// <summary>
/// A red dot object registered with RedPointManager under a key: it shows itself while that key
/// (or a key below it) is set.
/// </summary>
public class UIRedPoint : MonoBehaviour, IUIRedPoint
{
    private string key;

    public void SetKey(string _key)
    {
        if (!string.IsNullOrEmpty(key))
        {
            RedPointManager.Instance.RemoveRedPoint(key);
        }

        key = _key;
        RedPointManager.Instance.AddRedPoint(key, this);
        SetRedPointState(RedPointManager.Instance.GetRedPointState(key));
    }

    public void SetRedPointState(bool state)
    {
        gameObject.SetActive(state);
    }

    private void OnDestroy()
    {
        if (!string.IsNullOrEmpty(key))
        {
            RedPointManager.Instance.RemoveRedPoint(key);
        }
    }
}
