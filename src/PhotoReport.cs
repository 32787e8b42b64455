/*
 * Photo report row; SetData ignores the Picture and only passes the player id to Init.
 */
using cfg;
using game;
using UnityEngine;
using UnityEngine.UI;

public class PhotoReport : ReportBase
{
	protected override void Awake()
	{
		base.Awake();
	}

	public void SetData(Picture _data,string playFabId)
	{
		Init(playFabId);
    }

}
