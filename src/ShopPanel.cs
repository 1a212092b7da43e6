using UnityEngine;

public class ShopPanel : MonoBehaviour
{
    public bool initialized;

    public virtual void Initialize()
    {
        initialized = true;
    }

    public virtual void OnOpen()
    {
    }

    /// <summary>
    /// Opening the panel redraws it, once it is initialized.
    /// </summary>
    void OnEnable()
    {
        if (initialized)
        {
            OnOpen();
        }
    }
}
