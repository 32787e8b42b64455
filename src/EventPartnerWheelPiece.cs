/*
 * One wheel segment drawn twice: a static copy, and a copy under animationShow used for the
 * reveal. Init sets both copies' sprite and score and rewinds the reveal to its start, and
 * SetScore keeps both scores in step. PlayShow plays the reveal clip and returns after a fixed 0.8
 * seconds, whatever the clip's length.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EventPartnerWheelPiece : MonoBehaviour
{
    private Image _imgBg;
    private Image _imgBgShow;
    private TMP_Text _textScore;
    private TMP_Text _textScoreShow;
    [SerializeField] private Animation animationShow;

    private void Awake()
    {
        _imgBg = transform.Find("bg").GetComponent<Image>();
        _textScore = transform.Find("text_beilv").GetComponent<TMP_Text>();
        _imgBgShow = animationShow.transform.Find("bg").GetComponent<Image>();
        _textScoreShow = animationShow.transform.Find("text_beilv").GetComponent<TMP_Text>();
    }

    public void Init(string bgUrl, int score, EventPartnerAct.Context ctx)
    {
        _imgBg.sprite = ctx.GetSprite(bgUrl);
        _textScore.text = score.ToString();

        _imgBgShow.sprite = ctx.GetSprite(bgUrl);
        _textScoreShow.text = score.ToString();
        animationShow.Rewind();
    }

    public void SetScore(int score)
    {
        _textScore.text = score.ToString();
        _textScoreShow.text = score.ToString();
    }

    public async Task PlayShow()
    {
        animationShow.Play("turntable_reward");
        await Task.Delay(System.TimeSpan.FromSeconds(0.8f));
    }
}
