/*
 * Wraps the team defeat panel. The constructor looks up fixed child paths under mTransform once
 * and caches them in public fields: the mark button, the light and route images, the flag, quit,
 * countdown, stage and layer texts, and two container objects.
 */
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{

	public class TeamDefeatComponent : ComponentBase
	{
		[HideInInspector] public S3Button mark;
		[HideInInspector] public UnityEngine.UI.Image light;
		[HideInInspector] public UnityEngine.UI.Image strongWay;
		[HideInInspector] public UnityEngine.UI.Text flag_txt;
		[HideInInspector] public UnityEngine.UI.Text quitTxt;
		[HideInInspector] public UnityEngine.UI.Text countDown;
		[HideInInspector] public UnityEngine.UI.Text stageTxt;
		[HideInInspector] public UnityEngine.UI.Text layerTxt;
		[HideInInspector] public GameObject dungeonInfo;
		[HideInInspector] public GameObject content;
		public TeamDefeatComponent(Transform transform) : base(transform) 
		{
			mark = mTransform.Find("Mark").GetComponent<S3Button>();
			light = mTransform.Find("Container/Light").GetComponent<UnityEngine.UI.Image>();
			strongWay = mTransform.Find("Container/DungeonInfo/StrongWay").GetComponent<UnityEngine.UI.Image>();
			flag_txt = mTransform.Find("Container/Image/flag_txt").GetComponent<UnityEngine.UI.Text>();
			quitTxt = mTransform.Find("Container/QuitTxt").GetComponent<UnityEngine.UI.Text>();
			countDown = mTransform.Find("Container/CountDown").GetComponent<UnityEngine.UI.Text>();
			stageTxt = mTransform.Find("Container/DungeonInfo/StageTxt").GetComponent<UnityEngine.UI.Text>();
			layerTxt = mTransform.Find("Container/DungeonInfo/LayerTxt").GetComponent<UnityEngine.UI.Text>();
			// These two are kept as GameObjects, not components. content lies under StrongWay
			// inside DungeonInfo, so deactivating dungeonInfo also hides content.
			dungeonInfo = mTransform.Find("Container/DungeonInfo").gameObject;
			content = mTransform.Find("Container/DungeonInfo/StrongWay/Content").gameObject;
		}
	}
}
