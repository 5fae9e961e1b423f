using UnityEngine;

/// <summary>
/// The setup popup; it starts hidden.
/// </summary>
public class UIPopupSetup : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }
}
