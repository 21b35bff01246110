/*
 * Sets the text of the UILabel required on this object.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class MoveLabel : MonoBehaviour
{
    public void SetText(string _text)
    {
        GetComponent<UILabel>().text = _text;
    }
}
