// Stand-in for the Unity engine: AudioListener, the scene's ear. Nothing is heard here; pausing it
// is kept so the game's sound classes can follow it.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
        /// While true, playing sources are paused and no new sound starts.
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
    }
}
