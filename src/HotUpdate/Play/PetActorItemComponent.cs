using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    //Auto generated code by CodeTools, do not edit!!!
    public class PetActorItemComponent : ComponentBase
    {
    	[HideInInspector]
    	public S3Button add_Btn;
    	[HideInInspector]
    	public S3Button pointResponser;
    	[HideInInspector]
    	public S3Button lockBtn;
    	[HideInInspector]
    	public Image icon;
    	[HideInInspector]
    	public Image nameBg;
    	[HideInInspector]
    	public Image lvGrp;
    	[HideInInspector]
    	public Image arrow;
    	[HideInInspector]
         public Image LockBtnIconI;
    	[HideInInspector]
    	public Text name_Txt;
    	[HideInInspector]
    	public Text lv_Txt;
    	[HideInInspector]
    	public GameObject infoGroup;
    	[HideInInspector]
    	public GameObject modelParent;

    	public PetActorItemComponent(Transform transform) : base(transform)
    	{
    		add_Btn = mTransform.Find("Add_Btn").GetComponent<S3Button>();
    		pointResponser = mTransform.Find("InfoGroup/PointResponser").GetComponent<S3Button>();
    		lockBtn = mTransform.Find("LockBtn").GetComponent<S3Button>();
    		icon = mTransform.Find("Add_Btn/Icon").GetComponent<Image>();
    		nameBg = mTransform.Find("InfoGroup/NameBg").GetComponent<Image>();
    		lvGrp = mTransform.Find("InfoGroup/LvGrp").GetComponent<Image>();
    		arrow = mTransform.Find("Arrow").GetComponent<Image>();
    		LockBtnIconI = mTransform.Find("LockBtn/Icon").GetComponent<Image>(); 
    		name_Txt = mTransform.Find("InfoGroup/NameBg/Name_Txt").GetComponent<Text>();
    		lv_Txt = mTransform.Find("InfoGroup/LvGrp/Lv_Txt").GetComponent<Text>();
    		infoGroup = mTransform.Find("InfoGroup").gameObject;
    		modelParent = mTransform.Find("InfoGroup/ModelParent").gameObject;
    	}
    }

}
