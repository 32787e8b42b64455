/*
 * Finds the single attribute row under GameObject/attribute on wake.
 */
using UnityEngine;

public class attributes_tips2 : MonoBehaviour
{
    public AttributeTips tips;
    private void Awake()
    {
        tips = this.transform.Find("GameObject/attribute").GetComponent<AttributeTips>();
    }
}
