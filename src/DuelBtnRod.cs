/*
 * Shows the equipped rod's level, piece count, quality background and skin icon on a button, and
 * keeps them current. Awake caches the services and child widgets and subscribes to
 * ActChangeRodDataEvent. Start fills the view once, and each later rod-change event re-runs
 * InitData. OnDestroy disposes the subscription so no events reach a destroyed object.
 */
using System;
using cfg;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Context = asap.core.GContext;

public class DuelBtnRod : MonoBehaviour
{
    /// <summary>
    /// Indexed by rod Quality - 1, so Quality must be 1 to 4. The first two qualities share the
    /// blue background.
    /// </summary>
    private string[] bg_hud_gods = new[]
    {
        "bg_hud_god_blue", //白
        "bg_hud_god_blue", //绿
        "bg_hud_god_purple", //紫
        "bg_hud_god_yellow", //金
    };

    private Image bg_hud_god_image;
    private Image rawImage;
    private TMP_Text text_grade_rod;
    private TMP_Text text_star_rod;
    private PlayerFishData _playerFishData;
    private Tables _tables;
    private IDisposable disposable;

    private void Awake()
    {
        _playerFishData = Context.container.Resolve<PlayerFishData>();
        _tables = Context.container.Resolve<Tables>();
        bg_hud_god_image = transform.Find("bg").GetComponent<Image>();
        rawImage = transform.Find("mask/icon").GetComponent<Image>();
        text_grade_rod = transform.Find("text_grade").GetComponent<TMP_Text>();
        text_star_rod = transform.Find("bg_star/text_star").GetComponent<TMP_Text>();

        disposable = Context.OnEvent<ActChangeRodDataEvent>().Subscribe(e => { InitData(); });
    }

    private void Start()
    {
        InitData();
    }

    public void InitData()
    {
        var rodData = _tables.GetRodData(Context.container.Resolve<PlayerData>().equipRodID);
        // The stored level is shown plus one, e.g. level 0 is passed to the format string as 1.
        text_grade_rod.text = LocalizationMgr.GetFormatTextValue("UI_PlayerGradePanel_2", _playerFishData.GetRodLevel(rodData.ID) + 1);
        text_star_rod.text = _playerFishData.GetRodPiece(rodData.ID).ToString();
        Context.container.Resolve<IUIService>().SetImageSprite(bg_hud_god_image, bg_hud_gods[rodData.Quality - 1], "HomePanel");
        var skinId = Context.container.Resolve<PlayerFishData>().GetRodSkin(rodData.ID);
        // With no skin id, or an id missing from the skin table, the icon is not touched and keeps
        // whatever sprite it already had.
        if (skinId <= 0) return;
        var rodSkinData = _tables.TbRodSkinData.GetOrDefault(skinId);
        if(rodSkinData is null) return;
        Context.container.Resolve<IUIService>()
            .SetImageSprite(rawImage, rodSkinData.Avatar, "HomePanel");
    }

    private void OnDestroy()
    {
        disposable?.Dispose();
        disposable = null;
    }
}
