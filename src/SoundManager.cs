using UnityEngine;

/// <summary>
/// Plays sound effects through its AudioSource. Inst is null until one is put on an object.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Inst;

    AudioSource m_Source;

    void Awake()
    {
        Inst = this;
        m_Source = gameObject.AddComponent<AudioSource>();
    }

    public void PlaySE(eSoundEffect _effect)
    {
        AudioClip clip = new AudioClip();
        clip.name = _effect.ToString();
        m_Source.PlayOneShot(clip);
    }
}
