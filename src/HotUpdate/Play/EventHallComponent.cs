/*
 * Binds the EventHall prefab's widgets to fields by fixed child paths in the constructor. The
 * result is a plain reference holder for EventHallWindow. Each lookup chains Find with
 * GetComponent or gameObject, so a renamed or moved node makes the constructor throw a
 * NullReferenceException. The bottom tab strip has two toggles, ToggleEX1 and ToggleEX2. ToggleEX1
 * contributes its HD and Txt nodes. ToggleEX2 adds a Lock_Ima node, and toggleGroup is the
 * ToggleGroupEX that holds both. The close button and its image sit under FixArea rather than the
 * content containers.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class EventHallComponent : ComponentBase
    {
        [HideInInspector] public Image           di;
        [HideInInspector] public S3Button        infoBtn;
        [HideInInspector] public Image           line;
        [HideInInspector] public GameObject      topContainer;
        /// <summary>
        /// Parent under which EventHallWindow opens the arena and activity sub-windows.
        /// </summary>
        [HideInInspector] public GameObject      container;
        [HideInInspector] public Image           botContainer;
        [HideInInspector] public S3Button        close_Btn;
        [HideInInspector] public Text            titleTxt;
        [HideInInspector] public Image           hD;
        [HideInInspector] public Image           lock_Ima;
        [HideInInspector] public Image           ToggleEX2HDI;
        [HideInInspector] public Image           Close_BtnImgI;
        [HideInInspector] public Text            txt;
        [HideInInspector] public Text            ToggleEX2TxtT;
        [HideInInspector] public ToggleGroupEX   toggleGroup;

        public EventHallComponent(Transform transform)  : base(transform)
        {
            di                                     = mTransform.Find("Di").GetComponent<Image>();
            infoBtn                               = mTransform.Find("TopContainer/InfoBtn").GetComponent<S3Button>();
            line                                   = mTransform.Find("TopContainer/line").GetComponent<Image>();
            topContainer                          = mTransform.Find("TopContainer").gameObject;
            container                             = mTransform.Find("Container").gameObject;
            botContainer                          = mTransform.Find("BotContainer").GetComponent<Image>();
            close_Btn                            = mTransform.Find("FixArea/Bot_Bg/img/Close_Btn").GetComponent<S3Button>();
            titleTxt                              = mTransform.Find("TopContainer/TitleTxt").GetComponent<Text>();
            // ToggleEX1's HD image; ToggleEX2's HD image is ToggleEX2HDI.
            hD                                    = mTransform.Find("BotContainer/Tab/ToggleGroup/ToggleEX1/HD").GetComponent<Image>();
            lock_Ima                              = mTransform.Find("BotContainer/Tab/ToggleGroup/ToggleEX2/Lock_Ima").GetComponent<Image>();
            ToggleEX2HDI                        = mTransform.Find("BotContainer/Tab/ToggleGroup/ToggleEX2/HD").GetComponent<Image>();
            Close_BtnImgI                   = mTransform.Find("FixArea/Bot_Bg/img/Close_Btn/img").GetComponent<Image>();
            txt                                   = mTransform.Find("BotContainer/Tab/ToggleGroup/ToggleEX1/Txt").GetComponent<Text>();
            ToggleEX2TxtT                     = mTransform.Find("BotContainer/Tab/ToggleGroup/ToggleEX2/Txt").GetComponent<Text>();
            toggleGroup = mTransform.Find("BotContainer/Tab/ToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }
}
