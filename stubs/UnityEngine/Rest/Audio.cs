// Stand-in for the Unity 4 engine's audio components: there is no sound. The components only hold their settings.
namespace UnityEngine
{
    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour { }

    public class AudioReverbZone : Behaviour
    {
        public float minDistance { get; set; } = 10f;
    }
}
