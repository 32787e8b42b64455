/*
 * Washing variant of the painting minigame. The paint texture starts solid white and the paint
 * sphere uses the subtractive-soft blend mode. At the conclusion the texture is set to transparent
 * white before the base conclusion runs.
 */
using System.Collections;
using UnityEngine;

namespace game
{
    // 带泡清洗小游戏
    public class WashingGameCleanFoam : WashingGamePainting
    {
        protected override void StartConclusion(EventWashingConclusionData data)
        {
            if (m_PaintTexture != null)
            {
                SetPaintTextureColor(new Color(1, 1, 1, 0), true);
            }

            base.StartConclusion(data);
        }

        protected override void InitPanel()
        {
            base.InitPanel();
            panel.ResetBrushChannelCounterFillAndInverse(true, true);
            StartCoroutine(StartCountingFill());
        }
        
        /// <summary>
        /// Waits ten frames before the panel starts counting fill, after InitPanel has reset the
        /// brush channel counter.
        /// </summary>
        private IEnumerator StartCountingFill()
        {
            for (int index = 0; index < 10; index++)
            {
                yield return null;
            }
            panel.StartCountingFill();
        }

        public override void InitGame(string name)
        {
            base.InitGame(name);
            m_GameType = cfg.EventWashingOperation.Washing;
        }

        /// <summary>
        /// The texture color, blend mode and painter color are set before base.Fresh, so the base
        /// refresh runs with them. The texture object is shown afterwards.
        /// </summary>
        public override void Fresh(EventWashingDataManager dataManager)
        {
            SetPaintTextureColor(Color.white, false);
            ChangePaintSphereBlendModeToSubtractiveSoft();
            m_PainterColor = new Color(1, 1, 1, 0);
            base.Fresh(dataManager);
            
            
            if (m_PaintTexture != null)
            {
                m_PaintTexture.gameObject.SetActive(true);
            }
        }
    }
}
