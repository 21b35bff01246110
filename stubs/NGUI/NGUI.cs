// Stand-in for the NGUI widget library: the widgets' state that the game's scripts set and
// read, nothing drawn. UICenterOnChild.CenterOn is how the host centers a child.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public float alpha = 1f;
    public int width = 100;
    public int height = 100;
    public Pivot pivot = Pivot.Center;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    public string pressedSprite;
}

public class UIScrollView : MonoBehaviour
{
    public float momentumAmount = 35f;
    public float dragPower = 1f;

    public void SetDragPower(float power) => dragPower = power;
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;
    public GameObject centeredObject { get; private set; }

    /// <summary>
    /// Only records the target and calls onCenter at once; NGUI's version also springs the scroll
    /// panel toward the child.
    /// </summary>
    public void CenterOn(Transform target)
    {
        centeredObject = target.gameObject;
        onCenter?.Invoke(centeredObject);
    }
}

public class UITextList : MonoBehaviour
{
    /// <summary>The paragraphs shown, oldest first.</summary>
    public readonly List<string> paragraphs = new();
    public Vector2 lastDrag;

    public void Clear() => paragraphs.Clear();
    public void ClearHistory() => paragraphs.Clear();
    public void Add(string text) => paragraphs.Add(text);
    public void OnDrag(Vector2 delta) => lastDrag = delta;
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) => go.SetActive(state);
}
