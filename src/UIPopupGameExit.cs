using UnityEngine;

/// <summary>
/// The exit game popup; it starts hidden.
/// </summary>
public class UIPopupGameExit : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }
}
