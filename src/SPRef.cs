/*
 * Keeps an inspector-editable list of sprites on a GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SPRef : MonoBehaviour
{
   public  List<Sprite> refSP;

}
