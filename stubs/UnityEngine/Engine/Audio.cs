// Stand-in for the Unity engine: AudioSource plays nothing but keeps its clip, settings and play state;
// a clip counts as playing for its length on the player loop's clock.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool playing, paused;
        private float startedAt, pausedAt, oneShotUntil;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;

        private float Length => clip == null ? 0f : clip.length;
        /// <summary>
        /// The play time here does not depend on pitch. In Unity a clip at pitch 2 ends in half its
        /// length.
        /// </summary>
        public bool isPlaying =>
            (playing && !paused && clip != null && (loop || Time.time - startedAt < Length)) || Time.time < oneShotUntil;
        public float time
        {
            get
            {
                if (!playing || clip == null) return 0f;
                float t = (paused ? pausedAt : Time.time) - startedAt;
                return loop && Length > 0f ? t % Length : System.Math.Min(t, Length);
            }
            set { startedAt = (paused ? pausedAt : Time.time) - value; }
        }

        public void Play() { playing = true; paused = false; startedAt = Time.time; }
        /// <summary>
        /// The delay is ignored here. Unity delays the start by that many samples.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void Stop() { playing = false; paused = false; oneShotUntil = 0f; }
        public void Pause() { if (playing && !paused) { paused = true; pausedAt = Time.time; } }
        public void UnPause() { if (paused) { paused = false; startedAt += Time.time - pausedAt; } }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) oneShotUntil = System.Math.Max(oneShotUntil, Time.time + clip.length);
        }
    }
}
