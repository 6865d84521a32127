/*
 * Base window whose virtual Show and Hide only toggle its GameObject's active state.
 */
using UnityEngine;

public class WindowController : MonoBehaviour{

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
