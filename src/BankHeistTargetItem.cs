/*
 * Shows a heist target as three icon slots named icon1 to icon3. Each added heist item opens the
 * next slot in order. Success passes the success on to every added item and plays the target's
 * done animation. SetIcon gives all three slots, gray variants included, the same sprite.
 */
using System.Collections.Generic;
using asap.core;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class BankHeistTargetItem : MonoBehaviour
{
    /// <summary>
    /// The four lists and animations are filled in Awake, and index 0 to 2 always match the
    /// children icon1 to icon3.
    /// </summary>
    private List<GameObject> bgs = new List<GameObject>();
    private List<Image> images = new List<Image>();
    private List<GameObject> bgs_gray = new List<GameObject>();
    private List<Image> images_gray = new List<Image>();
    private List<Animation> animations = new List<Animation>();
    public int itemCount;

    Animation ani;

    List<BankHeistItem> bankHeistItems = new List<BankHeistItem>();

    void Awake()
    {
        ani = transform.GetComponent<Animation>();

        for (int i = 1; i < 4; i++)
        {
            bgs.Add(transform.Find($"icon{i}/bg").gameObject);
            images.Add(transform.Find($"icon{i}/icon").GetComponent<Image>());

            bgs_gray.Add(transform.Find($"icon{i}/bg_gray").gameObject);
            images_gray.Add(transform.Find($"icon{i}/icon_gray").GetComponent<Image>());

            animations.Add(transform.Find($"icon{i}").GetComponent<Animation>());
        }
    }

    void Start()
    {

    }
    public void SetIcon(string iconName)
    {
        GContext.container.Resolve<IUIService>().SetImageSprite((images[0]), iconName, BasePanel.PanelName);
        // Whatever sprite images[0] holds after the service call is copied to its gray twin and to
        // every other slot.
        images_gray[0].sprite = images[0].sprite;

        for (int i = 1; i < images.Count; i++)
        {
            images[i].sprite = images[0].sprite;
            images_gray[i].sprite = images[0].sprite;
        }
    }

    public void Success()
    {
        for (int i = 0; i < bankHeistItems.Count; i++)
        {
            bankHeistItems[i].OnOrdinarySuccess();
        }

        ani.Play("EventBankHeistPanel_target_done");
    }

    public void OnAllShow()
    {
        ani.Play("EventBankHeistPanel_target_done");

        for (int i = 0; i < bgs.Count; i++)
        {
            ChangeState(i, true);
        }
    }

    /// <summary>
    /// itemCount is also the index of the next slot to open, so the cap of 3 matches the three
    /// slots. Items added after that are dropped and are not notified by Success.
    /// </summary>
    public void OnAddItem(BankHeistItem bankHeistItem)
    {
        if(itemCount >= 3)
        {
            return;
        }

        bankHeistItems.Add(bankHeistItem);

        ChangeState(itemCount, true);

        itemCount++;
    }

    /// <summary>
    /// The value parameter is ignored, so every call plays the open animation on that slot.
    /// </summary>
    void ChangeState(int index, bool value)
    {
        animations[index].Play("EventBankHeistPanel_icon_open");
    }
}
