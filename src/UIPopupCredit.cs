using UnityEngine;

/// <summary>
/// The about (credits) popup; it starts hidden.
/// </summary>
public class UIPopupCredit : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }
}
