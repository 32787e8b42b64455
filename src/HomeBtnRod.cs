/*
 * Keeps the home-screen rod button in sync with the equipped rod. Each time it is enabled, it
 * shows or hides itself by whether the rod feature is open. When shown, it fills in the rod level,
 * piece count, a quality background and the skin avatar. Clicking opens the rod panel and, once
 * that call completes, publishes HideHomePanelEvent.
 */
using asap.core;
using cfg;
using DG.Tweening;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class HomeBtnRod : MonoBehaviour
{
    private Button btn_yugan;
    private Image bg_hud_god_image;
    private Image rawImage;
    private TMP_Text text_grade_rod;
    private TMP_Text text_star_rod;

    /// <summary>
    /// Indexed by rod Quality - 1, so qualities 1 and 2 share the blue background, 3 is purple and
    /// 4 is yellow.
    /// </summary>
    private string[] bg_hud_gods = new[] { "bg_hud_god_blue", "bg_hud_god_blue", "bg_hud_god_purple", "bg_hud_god_yellow" };
    private PlayerFishData _playerFishData;
    private Tables _tables;

    private void Awake()
    {
        _playerFishData = GContext.container.Resolve<PlayerFishData>();
        _tables = GContext.container.Resolve<Tables>();
        btn_yugan = GetComponent<Button>();
        bg_hud_god_image = transform.Find("bg").GetComponent<Image>();
        rawImage = transform.Find("mask/icon").GetComponent<Image>();
        text_grade_rod = transform.Find("text_grade").GetComponent<TMP_Text>();
        text_star_rod = transform.Find("bg_star/text_star").GetComponent<TMP_Text>();
    }

    private void Start()
    {
        btn_yugan.onClick.AddListener(async delegate
        {
            await UIManager.Instance.ShowUI(UITypes.FishingRodPanel);
            GContext.Publish(new HideHomePanelEvent());
        });
    }

    private void OnEnable()
    {
        // btn_yugan is the Button on this same GameObject, so this activates or hides the whole
        // button.
        btn_yugan.gameObject.SetActive(_playerFishData.IsOpenRod);
        if (!_playerFishData.IsOpenRod)
        {
            return;
        }

        // Runs on every enable, before the level, pieces and skin of the equipped rod are read.
        _playerFishData.InitRodBuffData();
        RodData rodData = _tables.GetRodData(GContext.container.Resolve<PlayerData>().equipRodID);
        text_grade_rod.text =
            LocalizationMgr.GetFormatTextValue("UI_PlayerGradePanel_2", _playerFishData.GetRodLevel(rodData.ID) + 1);
        text_star_rod.text = _playerFishData.GetRodPiece(rodData.ID).ToString();
        var uiService = GContext.container.Resolve<IUIService>();
        uiService.SetImageSprite(bg_hud_god_image, bg_hud_gods[rodData.Quality - 1], nameof(HomePanel));
        int rodSkin = _playerFishData.GetRodSkin(rodData.ID);
        // The avatar changes only when the skin ID is found in TbRodSkinData; otherwise the
        // previous sprite stays.
        if (_tables.TbRodSkinData.GetOrDefault(rodSkin) is RodSkinData rodSkinData)
        {
            uiService.SetImageSprite(rawImage, rodSkinData.Avatar, nameof(HomePanel));
        }
    }
}
