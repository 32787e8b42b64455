/*
 * Fakes entry loading progress over time; each Update adds fixedDeltaTime times scale until
 * progress reaches total.
 */
using System;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class EnterLoader : ILoader
    {
        public LoaderType Type { get; set; } = LoaderType.EnterLoad;

        public float Progress => Mathf.Clamp01(progress / total);
        public bool Loaded { get; set; }
        public Action LoadedCallback { get; set; }
        
        private float progress;
        private float total;
        private int scale;

        public void Start()
        {
            Loaded = false;
            total = 10f;
            progress = 0;
            scale = 1;
        }

        public void End(int scale)
        {
            this.scale = scale;
        }

        public bool Update()
        {
            if (!Loaded)
            {
                // With total 10 and fixedDeltaTime 0.02, scale 1 needs 500 updates, and End(5)
                // makes the rest five times faster.
                progress += Time.fixedDeltaTime * scale;
                if (progress >= total)
                {
                    Loaded = true;
                }
            }
            return Loaded;
        }

        public void ModuleFinished()
        {
            
        }
    }
}
