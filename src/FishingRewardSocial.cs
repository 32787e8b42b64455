/*
 * Shows one child card chosen at random, with a random level in its name text and four different
 * random avatars. Awake caches the children so ShowSocial can pick by index. ShowSocial does
 * nothing when isSocial is false.
 */
using System.Collections.Generic;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class FishingRewardSocial : MonoBehaviour
{
    private List<GameObject> gameObjects = new List<GameObject>();
    private int childCount;

    private void Awake()
    {
        childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            gameObjects.Add(transform.GetChild(i).gameObject);
        }
    }
    public void ShowSocial(bool isSocial)
    {
        if (isSocial)
        {
            // Random.Range with int arguments excludes the upper bound, so idx covers every cached
            // child.
            int idx = Random.Range(0, childCount);
            GameObject go = gameObjects[idx];
            go.SetActive(true);

            var name = go.transform.Find("info/text_name").GetComponent<TMPro.TMP_Text>();
            // Gives a level from 6 to 24, as the upper bound is exclusive.
            int level = Random.Range(6, 25);
            name.text = LocalizationMgr.GetFormatTextValue("UI_FishingRewardPanel_101010", level);

            // Works on a copy of the avatar table, so removing each pick keeps the four avatars
            // distinct without touching the table's own list.
            List<cfg.UserAvatar> allUserAvatar = new List<cfg.UserAvatar>(GContext.container.Resolve<cfg.Tables>().TbUserAvatar.DataList);

            for (int i = 1; i <= 4; i++)
            {
                cfg.UserAvatar userAvatar = allUserAvatar[Random.Range(0, allUserAvatar.Count)];
                allUserAvatar.Remove(userAvatar);

                Image icon = go.transform.Find($"player{i}/icon").GetComponent<Image>();
                GContext.container.Resolve<IUIService>().SetImageSprite(icon, userAvatar.Avatar);
            }
        }
    }
}
