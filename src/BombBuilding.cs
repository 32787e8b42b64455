using System;
using asap.core;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;

/// <summary>
/// The island building of the bomb heist. It answers BombBuildingDataEvent: index -1 asks for its
/// bomb positions, 0 or more marks the chosen target (the multiplier shows over it), -2 follows
/// the payout and clears the mark.
/// </summary>
public class BombBuilding : MonoBehaviour
{
    public Transform[] bombPos;
    public TMP_Text text_beilv;

    private IDisposable disposable;

    void Awake()
    {
        var root = transform.Find("bomb_pos");
        bombPos = new Transform[root.childCount];
        for (int i = 0; i < bombPos.Length; i++)
        {
            bombPos[i] = root.GetChild(i);
        }
        text_beilv = transform.Find("text_beilv").GetComponent<TMP_Text>();
        text_beilv.gameObject.SetActive(false);
        disposable = GContext.OnEvent<BombBuildingDataEvent>().Subscribe(OnBombBuildingData);
    }

    private void OnBombBuildingData(BombBuildingDataEvent data)
    {
        if (data.index == -1)
        {
            data.bombPos = bombPos;
            data.bombBuilding = this;
        }
        else if (data.index >= 0 && data.index < bombPos.Length)
        {
            var multiple = GContext.Resolve<PlayerData>().GetMagnification();
            if (multiple > 1)
            {
                text_beilv.text = $"x{multiple}";
                text_beilv.transform.position = bombPos[data.index].position;
                text_beilv.gameObject.SetActive(true);
            }
        }
        else if (data.index == -2)
        {
            text_beilv.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        disposable?.Dispose();
        disposable = null;
    }
}
