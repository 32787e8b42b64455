/*
 * Holds editor-wired references to a button, three background objects and a TMP label, plus plain
 * index, value, show and lock fields for other code to use.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BeilvItem : MonoBehaviour
{
    public Button btn;
    public GameObject bg_normal, bg_selected, bg_gray;
    public TMP_Text text_beilv;
    public bool isShow;
    public int beilvIndex;
    public int beilv;
	/// <summary>
	/// Unity calls this in the editor when the component is added or reset; if a named child is
	/// missing, Find returns null and the lookup throws.
	/// </summary>
	private void Reset()
	{
        btn = GetComponent<Button>();
        bg_normal = transform.Find("bg_normal").gameObject;
        bg_selected = transform.Find("bg_selected").gameObject;
        bg_gray = transform.Find("bg_gray").gameObject;
        text_beilv = transform.Find("text_beilv").GetComponent<TMP_Text>();
    }

    public bool isLock = true;

}
