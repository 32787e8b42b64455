/*
 * RodAttributeRoot switches the add text on or off for every RodAttribute in its list. Each
 * RodAttribute holds references to its icon and number texts.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RodAttributeRoot : MonoBehaviour
{
    public System.Collections.Generic.List<RodAttribute> rodAttributes = new System.Collections.Generic.List<RodAttribute>();

    public void SetAdd( bool isAdd)
    {
        foreach (var _om in rodAttributes)
        {
            _om.text_add.gameObject.SetActive(isAdd);
        }
    }
}

public class RodAttribute : MonoBehaviour
{
    public Image icon;
    public TMP_Text text_num;
    public TMP_Text text_add;

    public Button btn;

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, which fills these
    /// references from the child paths.
    /// </summary>
    private void Reset()
    {
        icon = GetComponent<Image>();
        text_num = transform.Find("content/text_num").GetComponent<TMP_Text>();
        text_add = transform.Find("content/text_add").GetComponent<TMP_Text>();
    }
}
