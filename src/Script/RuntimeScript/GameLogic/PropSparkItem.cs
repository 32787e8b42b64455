/*
 * Keeps a spark FX child blinking at random intervals; GridPropItem adds this component after a
 * prop lands and calls Init with the item's FX scale.
 */
using System.Collections;
using cfg;
using DG.Tweening;
using UnityEngine;

namespace Script.RuntimeScript.GameLogic
{
    public class PropSparkItem : MonoBehaviour
    {
        Transform fx_diggingitem_spark;

        private void Awake()
        {
            // When AddComponent adds this to an active object, Awake runs before Init, so the
            // child is already looked up.
            fx_diggingitem_spark = transform.Find("PositionRoot/AnimationRoot/fx_diggingitem_spark");
        }

        public void Init(float ItemFxScale)
        {
            // Without the spark child no loop starts.
            if (fx_diggingitem_spark)
            {
                fx_diggingitem_spark.localScale = Vector3.one * ItemFxScale;
                StartCoroutine(PlaySpark());
            }
        }

        IEnumerator PlaySpark()
        {
            while (true)
            {
                // The integer Random.Range excludes its maximum, so each wait is 2 or 3 seconds.
                int time = UnityEngine.Random.Range(2, 4);
                yield return new WaitForSeconds(time);
                fx_diggingitem_spark.gameObject.SetActive(true);
                time = UnityEngine.Random.Range(2, 4);
                yield return new WaitForSeconds(time);
                fx_diggingitem_spark.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Stops the blinking; it does not restart on re-enable unless Init is called again.
        /// </summary>
        private void OnDisable()
        {
            StopAllCoroutines();
        }
    }
}
