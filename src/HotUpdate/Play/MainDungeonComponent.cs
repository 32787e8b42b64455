/*
 * Resolves the dungeon screen's widgets once, when the object is constructed. The buttons, images
 * and texts are found by path under the root transform, which was first handed to the base class.
 * Timer and Dungeon are kept as GameObjects. All references are fixed after construction, so any
 * later hierarchy change has to be made in these path strings too.
 */
using HotUpdate;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
//此文件为自动生成文件，不可编辑！！！
namespace HotUpdate.Play
{
    public class MainDungeonComponent : ComponentBase
    {
        [HideInInspector] public S3Button switchBtn;
        [HideInInspector] public S3Button quitBtn;
        [HideInInspector] public Image topIma;
        [HideInInspector] public Image hideIma;
        [HideInInspector] public Image showIma;
        [HideInInspector] public Text name;
        [HideInInspector] public Text level;
        [HideInInspector] public Text timeTxt;
        [HideInInspector] public Text tipsTxt;
        [HideInInspector] public GameObject timer;
        [HideInInspector] public GameObject dungeon;

        public MainDungeonComponent(Transform transform):base(transform)
        {
            // SwitchBtn sits under TopIma, and the hide and show images at the next lines are its
            // children; their paths must stay nested in this way to resolve.
            switchBtn = mTransform.Find("TopIma/SwitchBtn").GetComponent<S3Button>();
            quitBtn = mTransform.Find("BotContainer/QuitBtn").GetComponent<S3Button>();
            topIma = mTransform.Find("TopIma").GetComponent<Image>();
            hideIma = mTransform.Find("TopIma/SwitchBtn/HideIma").GetComponent<Image>();
            showIma = mTransform.Find("TopIma/SwitchBtn/ShowIma").GetComponent<Image>();
            name = mTransform.Find("TopIma/Name").GetComponent<Text>();
            level = mTransform.Find("TopIma/Name/Level").GetComponent<Text>();
            timeTxt = mTransform.Find("Timer/TimeTxt").GetComponent<Text>();
            tipsTxt = mTransform.Find("BotContainer/TipsBg/TipsTxt").GetComponent<Text>();
            // Only the node itself is needed here, so the lookup stops at gameObject and does no
            // component search.
            timer = mTransform.Find("Timer").gameObject;
             dungeon = mTransform.Find("Dungeon").gameObject;
        }


    }
}
