using UnityEngine;

public class AirdropContentModel : MonoBehaviour
{
    public UnityEngine.Animator animator;

    /// <summary>
    /// Forwards the trigger to the assigned animator, which must not be null.
    /// </summary>
    public void SetTrigger(string name)
    {
        animator.SetTrigger(name);
    }
}
