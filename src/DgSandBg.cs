/*
 * Exposes the DgSand_bgend object to the Inspector; it has no behaviour.
 */
using UnityEngine;

public class DgSandBg : MonoBehaviour
{
    public GameObject DgSand_bgend;
}
