using UnityEngine;

/// <summary>
/// Base of the gaze buttons: told when the gaze comes to it and leaves it, and fired by the
/// controller's click while it is looked at.
/// </summary>
public class UIElement : MonoBehaviour
{
    public virtual void OnLookAt()
    {

    }

    public virtual void OnLookAway()
    {

    }

    public virtual void Fire()
    {

    }
}
