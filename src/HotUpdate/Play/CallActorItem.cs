/*
 * Binds a recycled scroll cell to an item proto that grants an actor. The cell shows the actor's
 * star level, upgrade material progress, quality background, call-show portrait, race icon and
 * quality text. Initialize caches child widgets by fixed paths under the cell, so it must run
 * before SetData. SetData maps the proto id through AddActorItemDB to an actor from ActorData and
 * fills star and progress from the player's proto when one exists. It then loads the art through
 * the owning view. OnClear cancels the quality timer and releases any effects.
 */
using DG.Tweening;
using Proto;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    class CallActorItem : LoopScrollCellItemDelegate
    {
        public Image ActorIma;
        public Image RaceIcon;
        public Text QualityTxt;
        public Image Bg;
        public Text StarTxt;
        public Text BarTxt;
        public GameObject itemGrp;
        public ProcessBar ProgressBar;
        public Transform transform;
        public Transform Info;
        public Transform quality;
        private Effect effect1;
        private Effect effect2;
        
        BaseView win;
    
        ActorInfo actor = null;

        /// <summary>
        /// The view supplies texture loading for every image this cell sets.
        /// </summary>
        public CallActorItem(BaseView view)
        {
            win = view;
        }
        
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            Bg = transform.GetComponent<Image>();
            Info = transform.Find("Info").transform;
            ActorIma = transform.Find("Info/ActorIma").GetComponent<Image>();
            QualityTxt = transform.Find("Quality/QualityTxt").GetComponent<Text>();
            RaceIcon = transform.Find("Info/RaceIcon").GetComponent<Image>();
            StarTxt = transform.Find("Info/Star/StarTxt").GetComponent<Text>();
            BarTxt = transform.Find("Info/ProgressBar/BarTxt").GetComponent<Text>();
            ProgressBar = transform.Find("Info/ProgressBar").GetComponent<ProcessBar>();
            quality = transform.Find("Quality");
        }
        

        public override void OnClear()
        {
            base.OnClear();
            Release();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            LoadActorItem((data as ItemProto));
        }
        
        public void LoadActorItem(ItemProto proto)
        {
            AddActorItemDB addActorItemDB = DB.Get<AddActorItemDB>(proto.Id);
            // Items with no AddActorItemDB row return here and leave the cell as it was from its
            // previous binding.
            if (addActorItemDB == null) return;
            int actorId = addActorItemDB.actorId;
            actor = ManagedSingleton<ActorData>.Ins.GetActorByActorId(actorId);
            // Without a player proto the star and bar text are cleared so the recycled cell shows
            // nothing from before.
            if (actor.proto != null)
            {
                StarTxt.text = $"{actor.proto.Star}";
                // At max star for the actor's star group, the bar is full and shows the owned
                // material count over Max instead of a next-star cost.
                if (actor.proto.Star == ManagedSingleton<ActorData>.Ins.GetMaxStarByGroup(actor.db.starGroup))
                {
                    BarTxt.text = $"{ManagedSingleton<BagData>.Ins.GetBagItemCount(actor.db.cost)}/Max";
                    ProgressBar.SetProcess(1f);
                }
                else
                {    
                    // Otherwise the cost comes from the next star's row; for example, 30 owned
                    // cost items against a costCount of 50 gives "30/50" and a bar at 0.6.
                    ActorStarInfoDB starInfo =
                        ManagedSingleton<ActorData>.Ins.GetStarInfo(actor.db.starGroup, actor.proto.Star + 1);
                    BarTxt.text =
                        $"{ManagedSingleton<BagData>.Ins.GetBagItemCount(actor.db.cost)}/{starInfo.costCount}";
                    // Both operands are cast to float so the ratio is not cut down by integer
                    // division; owning more than the cost passes a ratio above 1 to SetProcess.
                    var percent = (float) ManagedSingleton<BagData>.Ins.GetBagItemCount(actor.db.cost) /
                                  (float) starInfo.costCount;
                    ProgressBar.SetProcess(percent);
                }
            }
            else
            {
                StarTxt.text = string.Empty;
                BarTxt.text = string.Empty;
                ProgressBar.SetProcess(0f);
            }

           
            
            win.LoadTex2d(UIAssetDefine.AtLoadCommon +UIConfigure.GetHeroCallBgImg(actor.db.quality), Bg);
            win.LoadTex2d(UIAssetDefine.AtLoadCallShowIcon + actor.db.callshowicon, ActorIma);
            UIConfigure.SetRaceIcon(actor.db.race, win, RaceIcon);
            QualityTxt.text = UIConfigure.GetSpriteByQua(actor.db.quality);
        }

        public void Release()
        {
            // Cancels a pending OnTimerQuality callback so a cleared cell does not show its
            // quality node again later.
            Timer.Clear(OnTimerQuality);
            effect1?.Release();
            effect2?.Release();
        }

        private void OnTimerQuality()
        {
            GameObjectUtil.SetActive(quality.gameObject, true);
        }
    }
}
