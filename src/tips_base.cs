/*
 * Base class for arrow tooltips. Awake finds the bg box and its arrow. SetContent moves bg to a
 * world point, clamps bg's local x inside the panel, and keeps the arrow at the point's x.
 */
using UnityEngine;

public class tips_base : MonoBehaviour
{
    public RectTransform content;
    public RectTransform bg;
    public RectTransform arrow;
    protected float width;

    protected virtual void Awake()
    {
        content = GetComponent<RectTransform>();
        bg = content.Find("bg").GetComponent<RectTransform>();
        arrow = bg.Find("arrow").GetComponent<RectTransform>();
    }

    public void SetContent(Vector3 pos)
    {
        bg.transform.position = pos;
        // Example: a panel 1080 wide and width 200 give maxX 340, so bg's local x stays within
        // -340..340. width stays zero until a subclass sets it.
        var maxX = content.rect.width / 2 - width;
        if(bg.transform.localPosition.x > maxX)
        {
            bg.transform.localPosition = new Vector3(maxX, bg.transform.localPosition.y);
        }
        else if(bg.transform.localPosition.x < -maxX)
        {
            bg.transform.localPosition = new Vector3(-maxX, bg.transform.localPosition.y);
        }
        arrow.transform.position = new Vector3(pos.x ,arrow.transform.position.y);
    }
}
