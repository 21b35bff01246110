/*
 * Builds each popup as a new GameObject that carries a UILabel with the message, places it at the
 * given position and keeps it in m_Popups. The TextEnum overloads get the text from TextManager
 * first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts up popups: each an object whose UILabel shows the text.
/// </summary>
public class UIManager : Singleton<UIManager>
{
    public List<GameObject> m_Popups = new List<GameObject>();

    public void Popup_OK(string _msg, int _x, int _y)
    {
        GameObject popup = new GameObject("Popup_OK");
        popup.transform.localPosition = new Vector3(_x, _y, 0.0f);
        popup.AddComponent<UILabel>().text = _msg;
        m_Popups.Add(popup);
    }

    public void Popup_OK(TextEnum _text, int _x, int _y)
    {
        Popup_OK(TextManager.Inst.GetText(_text), _x, _y);
    }

    public void Popup_Message(TextEnum _text, int _value = 0)
    {
        // Always shown at 0,0; _value is the only format argument, so any {0} in the text becomes
        // it.
        Popup_OK(TextManager.Inst.GetText(_text, _value), 0, 0);
    }
}
