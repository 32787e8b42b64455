/*
 * Shows a survey in a WebView fitted to the "content" rect. Start closes the fishing-more panel,
 * turns that rect into left, top, right and bottom margins from the edges of the UI root, and
 * opens SurveyService's survey URL with them. Closing asks SurveyService to check the answer
 * before the panel is destroyed, and disabling the panel closes the WebView.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurveyPanel : MonoBehaviour
{
    private Button btn_close;
    private RectTransform RectPos;
    WebView webView;

    int left;
    int top;
    int right;
    int bottom;

    private void Awake()
    {
        webView = GetComponent<WebView>();
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        RectPos = transform.Find("content").GetComponent<RectTransform>();
    }
    void Start()
    {
        GameCore.UIManager.Instance.DestroyUI(UITypes.FishingMorePanel);
        var pivotPos = GetComponent<RectTransform>().anchoredPosition + RectPos.anchoredPosition;
        var rect = RectPos.rect;
        var rootRect = GameCore.UIManager.Instance.RectTrans.rect;

        // These formulas treat the anchored positions as offsets from the root's centre. For
        // example, with a root width of 1080 (half 540), xMin of -400, xMax of 400 and pivot x of
        // 0, left is 540-400 = 140 and right is 540-400 = 140.
        var halfRootWidth = (int)rootRect.width / 2;
        var halfRootHeight = (int)rootRect.height / 2;

        left = halfRootWidth + (int)(rect.xMin + pivotPos.x);
        right = halfRootWidth - (int)(rect.xMax + pivotPos.x);
        top = halfRootHeight - (int)(rect.yMax + pivotPos.y);
        bottom = halfRootHeight + (int)(rect.yMin + pivotPos.y);

        var url = asap.core.GContext.GetService<SurveyService>().GetSurveyAnswer();
        webView.OnOpen(url, left, top, right, bottom);

        btn_close.onClick.AddListener(Close);
    }
    private void Close() 
    {
        asap.core.GContext.GetService<SurveyService>().GetSurveyCheckAnswer();
        GameCore.UIManager.Instance.DestroyUI(UITypes.SurveyPanel);
    }
    private void OnDisable()
    {
        webView.OnClose();
    }
}
