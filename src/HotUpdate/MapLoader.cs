/*
 * Reports map-load progress as an ILoader. Start resets progress to 0 of a total of 5, and each
 * Update adds frame time times a speed scale. End marks the load done, so Loaded turns true once
 * progress reaches 5, after which ModuleFinished hides the home page and raises the load-complete
 * event.
 */
using System;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate
{
    public class MapLoader : ILoader
    {
        public LoaderType Type { get; set; } = LoaderType.MapLoad;

        private bool loaded;
        private float progress;
        private float total;
        private float scale = 1f;

        public float Progress => Mathf.Min(1, progress / total);
        public bool Loaded
        {
            get { return loaded && progress >= total; }
            set { loaded=value; }
        }

        public Action LoadedCallback { get; set; }

        public void Start()
        {
            loaded = false;
            progress = 0;
            total = 5;
            scale = 1;
        }

        /// <summary>
        /// A scale of 0 jumps progress straight to the total; any other value becomes the fill
        /// speed, so End(2) at progress 1 reaches 5 after 2 more seconds.
        /// </summary>
        public void End(int scale )
        {
            if (scale == 0)
            {
                progress = 5;
            }
            else
            {
                this.scale = scale;
            }

            loaded = true;
        }

        public virtual bool Update()
        {
            progress += Time.deltaTime * scale;
            return Loaded;
        }

        public void ModuleFinished()
        {
            AOT.Singleton<AOT.HomePage>.Ins.Hide();
            AOT.Singleton<EventModule>.Ins.TriggerEvent(LoadEvent.Load_Complete);
        }
    }
}
