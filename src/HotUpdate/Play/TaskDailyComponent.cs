/*
 * Caches the daily task panel's UI parts: the constructor finds the progress bar image, the timer
 * and progress texts, the top group and the daily task group under fixed child paths of the given
 * transform.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TaskDailyComponent : ComponentBase
    {
        [HideInInspector] public Image progressBar;
        [HideInInspector] public Text timerTxt;
        [HideInInspector] public Text progressTxt;
        [HideInInspector] public GameObject group;

        [HideInInspector] public GameObject dailyTask_Grp;
        public TaskDailyComponent(Transform transform) : base(transform)
        {
            // Each path is looked up once here. Find returns null for a missing child, so renaming
            // a path in the prefab makes the GetComponent or gameObject access after it throw.
            progressBar = mTransform.Find("Container/Top/ProgressBar").GetComponent<Image>();
            timerTxt = mTransform.Find("Container/Top/Timer/TimerTxt").GetComponent<Text>();
            progressTxt = mTransform.Find("Container/Top/DailyProgress/Progress/ProgressTxt").GetComponent<Text>();
            group = mTransform.Find("Container/Top/Group").gameObject;
            dailyTask_Grp = mTransform.Find("Container/DailyTask_Grp").gameObject;
        }
    }
}
