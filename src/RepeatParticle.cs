/*
 * PlayParticle starts the particle system, then Invoke calls Repeat every RepeatTime seconds,
 * which replays it forever when Looping is set, otherwise Counting more times.
 */
using UnityEngine;

public class RepeatParticle : MonoBehaviour
{
    public ParticleSystem MainParticle;
    public float RepeatTime;
    public bool Looping;
    public int Counting;

    public void PlayParticle()
    {
        if (!this.MainParticle.playOnAwake)
        {
            this.MainParticle.Play(true);
        }
        this.Invoke("Repeat", this.RepeatTime);
    }

    private void Repeat()
    {
        if (!this.MainParticle.playOnAwake)
        {
            this.MainParticle.Play(true);
        }
        else
        {
            // Toggling the object off and on restarts a play-on-awake system.
            this.MainParticle.gameObject.SetActive(false);
            this.MainParticle.gameObject.SetActive(true);
        }
        if (this.Looping)
        {
            this.Invoke("Repeat", this.RepeatTime);
        }
        else if (this.Counting > 0)
        {
            // With Counting 2, Repeat runs three times: 2→1, 1→0, then stops.
            this.Counting -= 1;
            this.Invoke("Repeat", this.RepeatTime);
        }
    }
}
