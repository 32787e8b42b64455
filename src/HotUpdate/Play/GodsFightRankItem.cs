/*
 * A minimal ranking row. Initialize finds three Text children named id, name and score under the
 * cell's transform. SetData writes the one-based rank, the name and the score into them; null data
 * leaves the row unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GodsFightRankItem : HotUpdate.UIExtern.LoopScrollCellItemDelegate
    {
        private HotUpdate.UI.BaseView win;
        private GodsWarScoreData info;

        private Transform Transform;

        private Text Id ;
        private Text name;
        private Text score;

        public GodsFightRankItem(HotUpdate.UI.BaseView win)
        {
            this.win = win;
        }

        public override void Initialize(HotUpdate.UIExtern.LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            Transform = trans;
            // These children must exist under these exact names. Otherwise Find returns null and
            // the GetComponent call throws.
            Id = trans.Find("id").GetComponent<Text>();
            name = trans.Find("name").GetComponent<Text>(); 
            score = trans.Find("score").GetComponent<Text>();

        }

        public override void SetData(object data)
        {
            if (data != null)
            {
                GodsWarScoreData info = data as GodsWarScoreData;
                // rankidx is zero-based, so rankidx 0 is shown as "1".
                Id.text = (info.rankidx+1).ToString();
                name.text = info.name;
                score.text = info.score.ToString();
            }
        }
    }
}
