using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screens put up by type, and the objects kept in the scene.
/// </summary>
public class SceneManager : Singleton<SceneManager>
{
    Dictionary<UITYPE, GameObject> m_UI = new Dictionary<UITYPE, GameObject>();
    List<GameObject> m_SceneObjects = new List<GameObject>();

    public void AddUI(UITYPE _type, GameObject _ui)
    {
        RemoveUI_AddScene(_type);
        m_UI[_type] = _ui;
        _ui.SetActive(true);
    }

    /// <summary>Destroys the screen put up under this type.</summary>
    public void RemoveUI_AddScene(UITYPE _type)
    {
        GameObject ui;
        if (m_UI.TryGetValue(_type, out ui))
        {
            m_UI.Remove(_type);
            Object.Destroy(ui);
        }
    }

    public void GameObject_AddScene(GameObject _obj)
    {
        m_SceneObjects.Add(_obj);
    }

    public void Clear()
    {
        foreach (UITYPE type in new List<UITYPE>(m_UI.Keys))
            RemoveUI_AddScene(type);
        foreach (GameObject obj in m_SceneObjects)
            Object.Destroy(obj);
        m_SceneObjects.Clear();
    }
}
