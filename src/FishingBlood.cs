/*
 * Runs the fish health gauge: a red bar jumps to the new health ratio while a white bar tweens
 * down to it, and floating damage numbers pop above it. A fish or boss icon, plus one of four info
 * effects, show the fish's state. Init must run first, since it finds every child and reads the
 * damage thresholds and scales from the global config. Start then builds a pool of four number
 * objects. Each hit goes through ShowFishInfo, which starts a coroutine that borrows an idle
 * pooled number for one second and refreshes both bars.
 */
using System.Collections;
using System.Collections.Generic;
using asap.core;
using cfg;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FishingBlood: MonoBehaviour
{
    List<GameObject> gameObjects = new();
    public Image barRed;
    public Image barWhite;
    GameObject textFloatingnumber;
    Transform FloatingnumberRoot;
    List<float> DamageParam;
    List<float> ScaleList;
    Animation icon_fish_ani;
    FishingPanelIconFish icon_fish;
    FishingPanelIconFish icon_fish_boss;
    GameObject FX_info_1;
    GameObject FX_info_2;
    GameObject FX_info_3;
    GameObject FX_info_4;

    public void Init()
    {
        icon_fish_ani = transform.Find("icon_fish/icon").GetComponent<Animation>();
        icon_fish = transform.Find("icon_fish").GetComponent<FishingPanelIconFish>();
        icon_fish_boss = transform.Find("icon_fish_boss").GetComponent<FishingPanelIconFish>();
        DamageParam =  GContext.container.Resolve<Tables>().TbGlobalConfig.BattleFloatingNumberDamageParam;
        ScaleList =  GContext.container.Resolve<Tables>().TbGlobalConfig.BattleFloatingNumberScaleList;
        barRed = transform.Find("bar_red").GetComponent<Image>();

        barWhite = transform.Find("bar_white").GetComponent<Image>();

        FloatingnumberRoot = transform.Find("floatingnumber");
        textFloatingnumber = transform.Find("floatingnumber/text_floatingnumber").gameObject;

        FX_info_1 = transform.Find("FX_info_1").gameObject;
        FX_info_2 = transform.Find("FX_info_2").gameObject;
        FX_info_3 = transform.Find("FX_info_3").gameObject;
        FX_info_4 = transform.Find("FX_info_4").gameObject;
    }

    void Start()
    {
        // The pool is the hidden template plus three clones, and ShowFloatingNumber adds more when
        // every one is busy; this needs the references that Init sets.
        textFloatingnumber.SetActive(false);
        gameObjects.Add(textFloatingnumber);
        for (int i = 0; i < 3; i++)
        {
            var newgo = GameObject.Instantiate(textFloatingnumber, FloatingnumberRoot);
            newgo.transform.localPosition = textFloatingnumber.transform.localPosition;
            gameObjects.Add(newgo);
        }
    }

    void OnDisable()
    {
        // Coroutines stop when the gauge is hidden, so free any number still on screen.
        for (int i = 0; i < gameObjects.Count; i++)
        {
            gameObjects[i].SetActive(false);
        }
    }

    public void SetFishIconDir(bool isLeft)
    {
        icon_fish_ani.Play(isLeft ? "icon_fish_left" : "icon_fish_right");
    }

    IEnumerator ShowFloatingNumber(int value, bool isCombo)
    {
        GameObject go = null;
        // Takes the first inactive pooled object; a number becomes inactive again after its
        // one-second wait or when OnDisable runs.
        for (int i = 0; i < gameObjects.Count; i++)
        {
            if (!gameObjects[i].activeSelf)
            {
                go = gameObjects[i];
                break;
            }
        }

        if (go == null)
        {
            go = GameObject.Instantiate(textFloatingnumber, FloatingnumberRoot);
            gameObjects.Add(go);
        }
        
        // Every threshold the value passes applies its scale, so the last passing index wins; with
        // DamageParam {100, 500} and value 300, only i = 0 passes and ScaleList[0] is used. Values
        // at or below every threshold keep whatever scale the object already had. DamageParam
        // needs at least as many entries as ScaleList.
        for (int i = 0; i < ScaleList.Count; i++)
        {
            if (value > DamageParam[i])
            {
                go.transform.localScale = new Vector3(ScaleList[i], ScaleList[i], 1);
            }
        }
        // The format "-0" prints a literal minus before the digits, so 25 shows as -25.
        go.transform.Find("text").GetComponent<TMP_Text>().text = value.ToString("-0");
        go.transform.Find("text2").GetComponent<TMP_Text>().text = value.ToString("-0");
        go.SetActive(true);
        // Normalized time 0 restarts the appear clip from its start, even on a reused object.
        go.GetComponent<Animator>().Play(isCombo ? "BattleFloatingNumber2Appear" : "BattleFloatingNumberAppear", 0, 0);
        yield return new WaitForSeconds(1);
        go.SetActive(false);
    }

    public void ShowFishInfo(int text, float curDamageIntervalTmer, float fishHPScale, bool isCombo)
    {
        // A coroutine cannot start on an inactive object, so a hidden gauge skips the whole hit,
        // bars included.
        if (!gameObject.activeInHierarchy) return;
        StartCoroutine(ShowFloatingNumber(text, isCombo));
        barRed.fillAmount = fishHPScale;
        WhiteDOFillAmount(fishHPScale, curDamageIntervalTmer);
    }

    public void WhiteDOFillAmount(float fishHPScale, float curDamageIntervalTmer)
    {
        if (!gameObject.activeInHierarchy) return;
        barWhite.DOKill();
        // DOKill above drops any running tween so the white bar only runs one at a time; this
        // tween ends 0.01 s short of the interval.
        barWhite.DOFillAmount(fishHPScale, curDamageIntervalTmer - 0.01f);
    }

    public void SetFishHPScale(float fishHPScale)
    {
        // White resets to full while red takes the new ratio; the white bar only catches up on the
        // next WhiteDOFillAmount.
        barWhite.DOKill();
        barRed.fillAmount = fishHPScale;
        barWhite.fillAmount = 1;
    }

    public bool ShowFishBossIcon(string showName)
    {
        // Matches against the boss icon object's own name; exactly one of the two icons is left
        // active.
        bool showBoss = icon_fish_boss.name == showName;
        icon_fish_boss.gameObject.SetActive(showBoss);
        icon_fish.gameObject.SetActive(!showBoss);
        return showBoss;
    }

    public void FXInfoInit()
    {
        FX_info_1.gameObject.SetActive(false);
        FX_info_2.gameObject.SetActive(false);
        FX_info_3.gameObject.SetActive(false);
        FX_info_4.gameObject.SetActive(false);
    }

    public void FXInfo(int index)
    {
        // All four effects are turned off first, so at most one shows, and an index outside 1–4
        // leaves none.
        FXInfoInit();
        switch (index)
        {
            case 1:
                FX_info_1.SetActive(true);
                break;
            case 2:
                FX_info_2.SetActive(true);
                break;
            case 3:
                FX_info_3.SetActive(true);
                break;
            case 4:
                FX_info_4.SetActive(true);
                break;
        }
    }
}
