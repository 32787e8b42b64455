/*
 * Hides the placeholder of the InputFieldEX on the same GameObject while the event system has it
 * selected, and shows it again when the selection moves away.
 */
using HotUpdate;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputFieldPlaceholder : MonoBehaviour,ISelectHandler,IDeselectHandler
{
    private InputFieldEX inputField;
    void Start()
    {
         inputField = GetComponent<InputFieldEX>();
    }
    
    public void OnSelect(BaseEventData eventData)
    {
          GameObjectUtil.SetActive(inputField.placeholder,false);
         
    }

    public void OnDeselect(BaseEventData eventData)
    {
        GameObjectUtil.SetActive(inputField.placeholder,true);
    }

}
