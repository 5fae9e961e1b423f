// Stand-in for the NGUI widgets, not NGUI itself: only the members that this project calls, and
// the click that NGUI's camera delivers to a touched widget.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    public float sliderValue;
}

public class UIButton : MonoBehaviour
{
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }

    // A touch on go; as in NGUI, only a shown object is clicked. Returns whether it was.
    public static bool Click(GameObject go)
    {
        if (!go.activeSelf)
        {
            return false;
        }
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener != null && listener.onClick != null)
        {
            listener.onClick(go);
        }
        return true;
    }
}
