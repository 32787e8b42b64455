/*
 * Shows the box reward score as a fill bar against the required score and lets the player claim a
 * box once it is full. It redraws on ChangeBoxScoreEvent and OpenFishingBoxEvent. A claim clones a
 * flying box, publishes it so the box panel can block opening until it lands, has the provider
 * grant the reward, and redraws.
 */
using asap.core;
using cfg;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class FishingBoxProgressBar : MonoBehaviour
{
    protected CompositeDisposable disposables = new CompositeDisposable();

    private FishingBoxDataProvier _dataProvider;
    private FlyingFishingBox _flyingBox;

    [SerializeField] private Image img_progress;
    [SerializeField] private Image img_icon;
    [SerializeField] private TMPro.TMP_Text txt_progress;
    [SerializeField] private Button btn_getReward;
    [SerializeField] private GameObject go_redPoint;
    [SerializeField] private Transform tran_flyingBox;
    [SerializeField] private GameObject go_vfx;

    private bool _canClick;

    private void Awake()
    {
        GContext.OnEvent<ChangeBoxScoreEvent>().Subscribe(x => { OnChangeFishingBoxScore(x); }).AddTo(disposables);
        GContext.OnEvent<OpenFishingBoxEvent>().Subscribe(x => { ReInit(); }).AddTo(disposables);

        _dataProvider = GContext.container.Resolve<FishingBoxDataProvier>();
        btn_getReward.OnClickAsObservable().Subscribe(x => { OnGetReward(x); }).AddTo(disposables);

        ReInit();
    }

    private void ReInit()
    {
        RefreshImg();
        RefreshProgressBar();
    }

    private void OnDestroy()
    {
        disposables.Dispose();
    }

    private void RefreshImg()
    {
        var rs = GContext.container.Resolve<IUIService>();
        var name = _dataProvider.GetBoxRewardIcon();
        rs.SetImageSprite(img_icon, name, "");
    }

    private void RefreshProgressBar()
    {
        int curScore = _dataProvider.GetCurScore();
        int reqScore = _dataProvider.GetRequriedScore();
        // At or above the required score the bar is full and claiming is enabled. A required score
        // of 0 with a score of 0 lands here, so the division below never sees zero.
        if (curScore >= reqScore)
        {
            img_progress.fillAmount = 1;
            _canClick = true;
            go_redPoint.gameObject.SetActive(true);
            go_vfx.SetActive(true);
        }
        else
        {
            // Example: 30/120 gives a fill of 0.25.
            float prog = (float)curScore / reqScore;
            _canClick = false;
            img_progress.fillAmount = prog;
            go_redPoint.gameObject.SetActive(false);
            go_vfx.SetActive(false);
        }

        txt_progress.text = curScore.ToString() + "/" + reqScore.ToString();
    }

    private void OnGetReward(Unit unit)
    {
        if (_canClick)
        {
            // The clone takes the template's position and parent, and the template itself stays in
            // place for later claims.
            GameObject box = Instantiate(tran_flyingBox.gameObject, tran_flyingBox.position, tran_flyingBox.rotation, tran_flyingBox.parent);
            _flyingBox = box.transform.GetComponent<FlyingFishingBox>();
            GContext.Publish(_flyingBox);
            _dataProvider.OnGetBoxReward();
            ReInit();
        }
        else
        {
            // Claiming before the bar is full only shows a toast.
            ToastPanel.Show(LocalizationMgr.GetFormatTextValue("UI_ToastPanel_52"));
        }
    }

    private void OnChangeFishingBoxScore(ChangeBoxScoreEvent data)
    {
        RefreshProgressBar();
    }
}
