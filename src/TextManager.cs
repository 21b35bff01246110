/*
 * Loads key and text rows from the Text resource into a dictionary once, when the singleton is
 * first made, and returns them by TextEnum name, optionally formatted with arguments.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Language { }

/// <summary>
/// The game's texts, read from Resources/Text.json.
/// </summary>
public class TextManager : Singleton<TextManager>
{
    [Serializable]
    public class Row
    {
        public string Key;
        public string Text;
    }

    public Row[] Texts;

    Dictionary<string, string> m_texts = new Dictionary<string, string>();

    public TextManager()
    {
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("Text").text, this);
        foreach (Row row in Texts)
            m_texts[row.Key] = row.Text;
    }

    public string GetText(TextEnum _key)
    {
        // A TextEnum with no row in the JSON throws KeyNotFoundException.
        return m_texts[_key.ToString()];
    }

    public string GetText(TextEnum _key, params object[] _args)
    {
        return string.Format(GetText(_key), _args);
    }
}
