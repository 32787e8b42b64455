using DG.Tweening;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// Combo popups: each combo shows "x n" where the shot landed and flies it to the combo label,
    /// then returns the popup to the pool.
    /// </summary>
    public class MeditationComboMgr
    {
        private MeditationWindow win;
        private ObjectPool<GameObject> comboPool;

        public MeditationComboMgr(MeditationWindow win, GameObject prefab)
        {
            this.win = win;
            comboPool = new ObjectPool<GameObject>(() => GameObject.Instantiate(prefab), 0, 0);
        }

        public void Play(Vector3 from, Vector3 to, int combo)
        {
            GameObject go = comboPool.Take();
            go.transform.SetParent(win.component.effectTxt.transform);
            go.transform.localScale = Vector3.one;
            go.transform.position = from;
            GameObjectUtil.SetActive(go, true);
            var component = new MeditationComboComponent(go.transform);
            component.text.text = $"x{combo}";

            Sequence sequence = DOTween.Sequence().SetUpdate(true);
            sequence.Append(go.transform.DOScale(1.3f, 0.2f));
            sequence.Append(go.transform.DOMove(to, 0.5f));
            sequence.Join(go.transform.DOScale(0.6f, 0.5f));
            sequence.AppendCallback(() =>
            {
                GameObjectUtil.SetActive(go, false);
                comboPool.Restore(go);
            });
        }
    }
}
