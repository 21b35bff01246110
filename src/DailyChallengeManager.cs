/*
 * Owns a panel object that starts hidden; Open shows it.
 */
using UnityEngine;

public class DailyChallengeManager : Singleton<DailyChallengeManager>
{
    public GameObject m_Panel = new GameObject("DailyChallenge");

    public DailyChallengeManager()
    {
        m_Panel.SetActive(false);
    }

    public void Open()
    {
        m_Panel.SetActive(true);
    }
}
