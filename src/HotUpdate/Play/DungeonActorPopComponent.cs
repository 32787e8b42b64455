/*
 * Finds the children of a dungeon actor popup once and stores them in typed fields, so window code
 * can reach the buttons, the two race images, the wear-button label and the two actor containers
 * without searching again. Every lookup runs in the constructor, relative to mTransform from
 * ComponentBase.
 */
namespace HotUpdate.Play
{
    using HotUpdate.UIExtern;
    using UnityEngine;
    using UnityEngine.UI;

    public class DungeonActorPopComponent : ComponentBase
    {
        //可隐藏：Mark
        [HideInInspector] public S3Button mark;
        //可隐藏：MainArea/Container/WearBtn
        [HideInInspector] public S3Button wearBtn;
        //可隐藏：MainArea/Container/CloseBtn
        [HideInInspector] public S3Button closeBtn;
        //可隐藏：MainArea/Container/RaceIma1
        [HideInInspector] public Image raceIma1;
        //可隐藏：MainArea/Container/RaceIma2
        [HideInInspector] public Image raceIma2;
        //可隐藏：MainArea/Container/WearBtn/Txt
        [HideInInspector] public Text txt;
        //可隐藏：MainArea
        [HideInInspector] public GameObject mainArea;
        //可隐藏：MainArea/Container/ActorPack1
        [HideInInspector] public GameObject actorPack1;
        //可隐藏：MainArea/Container/ActorPack2
        [HideInInspector] public GameObject actorPack2;

        /// <summary>
        /// Each path is relative to the root transform. If a child is renamed or moved, Find
        /// returns null and the GetComponent or gameObject access after it throws, so these strings
        /// must match the prefab.
        /// </summary>
        public DungeonActorPopComponent(Transform transform) : base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            wearBtn = mTransform.Find("MainArea/Container/WearBtn").GetComponent<S3Button>();
            closeBtn = mTransform.Find("MainArea/Container/CloseBtn").GetComponent<S3Button>();
            raceIma1 = mTransform.Find("MainArea/Container/RaceIma1").GetComponent<Image>();
            raceIma2 = mTransform.Find("MainArea/Container/RaceIma2").GetComponent<Image>();
            txt = mTransform.Find("MainArea/Container/WearBtn/Txt").GetComponent<Text>();
            // mainArea and the two actor packs are kept as GameObjects, not widgets. Hiding
            // mainArea also hides everything under MainArea/Container.
            mainArea = mTransform.Find("MainArea").gameObject;
            actorPack1 = mTransform.Find("MainArea/Container/ActorPack1").gameObject;
            actorPack2 = mTransform.Find("MainArea/Container/ActorPack2").gameObject;
        }
    }
}
