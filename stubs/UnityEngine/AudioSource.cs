// Stand-in for Unity's AudioSource (Unity engine, not rebuilt): there is no speaker, so it prints the
// name of each clip it starts, and the screen names the clip a source keeps playing.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            if (isPlaying && !mute)
                Host.Print("Sound " + clip.name);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null && !mute)
                Host.Print("Sound " + clip.name);
        }

        internal override string Describe()
        {
            return isPlaying && loop && !mute ? "sound " + name + ": " + clip.name : null;
        }
    }
}
