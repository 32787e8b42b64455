/*
 * Runs the foam-spraying step as a painting game that paints in white with an additive soft blend
 * onto a texture that starts fully transparent. InitPanel starts the panel's fill counting ten
 * frames after the panel is set up, and at conclusion the whole texture is set to white.
 */
using cfg;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using CW.Common;
using asap.core;
using GameCore;

namespace game
{
    /// <summary>
    /// 游戏：工人泡沫浇头，冲洗
    /// </summary>
    public class WashingGameSprayFoam : WashingGamePainting
    {
        protected override void StartConclusion(EventWashingConclusionData data)
        {
            if (m_PaintTexture != null)
            {
                // The texture is set to white before the base conclusion runs.
                SetPaintTextureColor(Color.white, true);
            }
            base.StartConclusion(data);
        }

        protected override void InitPanel()
        {
            base.InitPanel();
            // The second flag differs from the removal game, which passes false, false.
            panel.ResetBrushChannelCounterFillAndInverse(false, true);

            StartCoroutine(StartCountingFill());
        }

        private IEnumerator StartCountingFill()
        {
            // Each yield of default waits one frame, so the fill counting starts about ten frames
            // later.
            for (int i = 0; i < 10; i++)
            {
                yield return default;
            }

            panel.StartCountingFill();
        }

        public override void InitGame(string name)
        {
            base.InitGame(name);
            m_GameType = EventWashingOperation.Foaming;
        }

        public override void Fresh(EventWashingDataManager dataManager)
        {
            // The texture starts transparent white and the blend mode is set before base.Fresh
            // runs.
            SetPaintTextureColor(new Color(1, 1, 1, 0), false);
            ChangePaintSphereBlendModeToAdditiveSoft();
            m_PainterColor = Color.white;
            base.Fresh(dataManager);
            if (m_PaintTexture != null)
            {
                m_PaintTexture.gameObject.SetActive(true);
            }
        }
    }
}
