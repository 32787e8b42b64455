/*
 * Carousel item for a perk. It starts at 0.75 scale. OffsetX shrinks it with distance from the
 * centre and pulls its first child back toward the centre once the scale drops below 0.8.
 */
using UnityEngine;
using UnityEngine.UI;

internal class PeakItem : PanelItemBase<PeakItemData>
{
    public Button btn_item;
    public Perk perk;

    private void Awake()
    {
        btn_item = transform.GetComponent<Button>();
        perk = transform.GetComponent<Perk>();
    }

    private void Start()
    {
        btn_item.onClick.AddListener(OnBtnItem);
    }

    public override void OnInit()
    {
        transform.localScale = Vector3.one * 0.75f;
    }

    public override void OffsetX(float _offsetX, float width)
    {
        // Scale falls 0.2 for each width of offset, clamped to 0.75–1. With width 500: an offset
        // of 250 gives 0.9, an offset of 500 gives 0.8, and an offset of 750 clamps to 0.75.
        transform.localScale = Vector3.one * Mathf.Clamp(1f - Mathf.Abs(_offsetX) / width * 0.2f, 0.75f, 1f);
        float shift;
        if (transform.localScale.x < 0.8f)
        {
            // Example: at 0.75 scale with width 500, the shift is 0.05 * 500 * 3 = 75.
            shift = (0.8f - transform.localScale.x) * width * 3f;
        }
        else
        {
            shift = 0f;
        }
        // A positive offset moves the child left and a negative offset moves it right, so it
        // always moves toward the centre.
        transform.GetChild(0).localPosition = _offsetX > 0f ? Vector3.left * shift : Vector3.right * shift;
    }
}

public class PeakItemData
{
    public int id;
}
