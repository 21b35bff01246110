// Stand-in for Unity's media types (Texture, TextAsset, AudioClip, AudioSource, ParticleSystem,
// WaitForEndOfFrame). Nothing is drawn or heard: the device records what it was asked to play.
namespace UnityEngine
{
    public class Texture : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>The names of the clips played, in order.</summary>
        public readonly List<string> played = new();

        public void PlayOneShot(AudioClip clip) => played.Add(clip.name);
    }

    public class ParticleSystem : Component
    {
        public bool playOnAwake;
        /// <summary>How many times the system was started.</summary>
        public int playCount;

        public void Play(bool withChildren) => playCount++;
    }

    public sealed class WaitForEndOfFrame { }
}
