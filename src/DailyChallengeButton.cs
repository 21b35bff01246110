/*
 * Passes the daily challenge button action to the shared manager's Open call.
 */
using UnityEngine;

public class DailyChallengeButton : MonoBehaviour
{
    public void OnDailyChallenge()
    {
        DailyChallengeManager.Inst.Open();
    }
}
