/*
 * Closes a small UI when its button is clicked, by destroying the UI type looked up from this
 * GameObject's name.
 */
using asap.core;
using game;
using GameCore;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 使用UI按钮独立关闭小界面
/// </summary>
public class CloseSelfPanel : MonoBehaviour
{
    [SerializeField] private Button btnClose;

    // Start is called before the first frame update
    void Start()
    {
        btnClose.onClick.AddListener(OnClickClose);
    }

    private void OnClickClose()
    {

        // 关闭界面
        try
        {            
            // A failed lookup or destroy is caught and logged in red rather than thrown.
            var ui = UITypes.GetUIType(gameObject.name);
            UIManager.Instance.DestroyUI(ui);
        }
        catch (Exception e)
        {
            Debug.Log("<color=red>" + e.Message + "\n" + e.StackTrace + "</color>");
        }
    }
}
