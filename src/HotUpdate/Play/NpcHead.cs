/*
 * Builds an NPC's overhead bar from the npc head bar prefab. It raises the chat offset while the
 * task-state icon is showing.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Asset;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class NpcHead : BaseHead<NpcData>
    {


        //任务状态
        private SpriteRenderer task_state_img;

        private int serId;

        /// <summary>
        /// Returns 0.9 while the task state icon is active, else 0. task_state_img is assigned in
        /// OnInit, so reading this before init throws.
        /// </summary>
        public override float ChatOffsetY
        {
            get
            {
                if (task_state_img.gameObject.activeSelf)
                {

                    return 0.9f;
                }
                else
                {

                    return 0f;
                }
            }
        }

        public void ValidateTaskIcon()
        {
            if (Released) return;
            if (!HeadRoot) return;


        }

        protected override string GetPrefabPath()
        {
            return "UI/Fight/HeadBar/NpcHeadBar.prefab";
        }

        protected override void OnInit()
        {
            base.OnInit();

            task_state_img = HeadRoot.transform.Find("task_state_img").GetComponent<SpriteRenderer>();

            // serId is reset to -1 on every init.
            serId = -1;
            ValidateTaskIcon();
          
        }
    }
}
