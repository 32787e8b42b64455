/*
 * Panel holding a SocialLeadboard under root, whose only behaviour here is the close button
 * destroying the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using cfg;
public class FishingLeaderboardPanel : MonoBehaviour
{
    Button btn_close;
    private SocialLeadboard leadboard;

    private void Awake()
    {
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        leadboard = transform.Find("root/leaderboard").GetComponent<SocialLeadboard>();
    }

    private void Start()
    {
        btn_close.onClick.AddListener(() => GameCore.UIManager.Instance.DestroyUI(UITypes.FishingLeaderboardPanel));
    }
}
