/*
 * Wires up one arena ranking row: the constructor looks up fixed child paths under the row's
 * transform and caches their Image and Text components in public fields. Other code can then set
 * the rank, head photo, title, name and score through these fields without searching the hierarchy
 * again. No state changes after construction.
 */
namespace HotUpdate.Play
{
    public class ArenaRankItemComponent : ComponentBase
    {
		/// <summary>
		/// HideInInspector keeps these public fields out of the Unity Inspector; they get their
		/// values from the constructor's lookups, not from serialized references.
		/// </summary>
		[UnityEngine.HideInInspector] public UnityEngine.UI.Image di;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Image diwen;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Image rankIcon;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Image headPhoto;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Image kuang;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Image titleIcon;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Image score;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Image scoreIcon;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Text rankNum;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Text title_Txt;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Text name_Txt;
		[UnityEngine.HideInInspector] public UnityEngine.UI.Text scoreTxt;
        /// <summary>
        /// Paths are relative to mTransform, with '/' stepping one level down. A renamed or moved
        /// child makes Find return null, and the chained GetComponent call then throws, so
        /// construction stops at the first bad path.
        /// </summary>
        public ArenaRankItemComponent(UnityEngine.Transform transform) : base(transform) {
			di = mTransform.Find("Di").GetComponent<UnityEngine.UI.Image>();
			diwen = mTransform.Find("Diwen").GetComponent<UnityEngine.UI.Image>();
			rankIcon = mTransform.Find("RankIcon").GetComponent<UnityEngine.UI.Image>();
			headPhoto = mTransform.Find("HeadBg/HeadPhoto").GetComponent<UnityEngine.UI.Image>();
			// Kuang is nested under HeadPhoto, so hiding or moving the photo hides or moves it
			// too.
			kuang = mTransform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<UnityEngine.UI.Image>();
			titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
			score = mTransform.Find("Score").GetComponent<UnityEngine.UI.Image>();
			scoreIcon = mTransform.Find("Score/ScoreIcon").GetComponent<UnityEngine.UI.Image>();
			rankNum = mTransform.Find("RankIcon/RankNum").GetComponent<UnityEngine.UI.Text>();
			title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
			name_Txt = mTransform.Find("Name_Txt").GetComponent<UnityEngine.UI.Text>();
			scoreTxt = mTransform.Find("Score/ScoreTxt").GetComponent<UnityEngine.UI.Text>();
        }
    }
}
