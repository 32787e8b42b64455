/*
 * Shows one level row of a call's quality odds table. Initialize builds a quality-to-color map and
 * caches the mask and title. It also caches one Text per child of Content in child order, so child
 * i shows quality i. SetData resets every rate to 0.00% and writes each group's weight into its
 * quality slot. It then labels the level and highlights the row that matches the current level of
 * call type 2.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CallPetInfoItem : LoopScrollCellItemDelegate
    {
        public Image mask;
        public GameObject bg;

        public Transform content;
        public Text titleTxt;
        public System.Collections.Generic.List<Text> txtList;

        System.Collections.Generic.Dictionary<int, Color> color;
        
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            // Keys 0 to 5 line up with the Content children, so the highlight colors apply by
            // child position.
            color = new System.Collections.Generic.Dictionary<int, Color>();
            color.Add(0, Color.white);
            color.Add(1, new Color(0,0.5f,0.26f));
            color.Add(2, new Color(0,0.4f,0.78f));
            color.Add(3, new Color(0.3f,0,0.75f));
            color.Add(4, new Color(1,0.847f,0));
            color.Add(5, new Color(0.8f,0.07f,0));
            mask = transform.Find("Mask").GetComponent<Image>();
            bg = transform.Find("Bg").gameObject;
            content = transform.Find("Content");
            titleTxt = transform.Find("TitleTxt").GetComponent<Text>();
            txtList = new System.Collections.Generic.List<Text>();
            for (int i = 0; i < content.childCount; i++)
            {
                Text txt = content.GetChild(i).GetComponent<Text>();
                txtList.Add(txt);
            }
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            CallClientProto callClientProto = (data as CallClientProto);
            for (int i = 0; i < txtList.Count; i++)
            {
                // Qualities missing from the proto's groups keep this 0.00% instead of a value
                // left over from the cell's last binding.
                txtList[i].text = $"0.00%";
            }
            for (int i = 0; i < callClientProto.Group.Count; i++)
            {
                int quality = callClientProto.Group[i].Quality;
                // Weight is in hundredths of a percent; for example, a weight of 1234 shows as
                // 12.34%.
                var rate = callClientProto.Group[i].Weight * 0.01f;
                txtList[quality].text = $"{(rate).ToString("0.00")}%";
            }
            titleTxt.text = $"{callClientProto.Level}级";
           // Only the row whose level equals the level stored for call type 2 gets the mask and
           // the quality colors; every other row is drawn in black.
           bool isCurrent = callClientProto.Level == ManagedSingleton<CallData>.Ins.GetCallClientDataByType(2).level;
            if (isCurrent)
            {
                GameObjectUtil.SetActive(mask,true);
            }
            else
            {
                GameObjectUtil.SetActive(mask,false);
            }
            for (int i = 0; i < txtList.Count; i++)
            {
                if (isCurrent)
                {
                    txtList[i].color = color[i];
                }
                else
                {
                    txtList[i].color = Color.black;
                }
            }

        }
    }
}
