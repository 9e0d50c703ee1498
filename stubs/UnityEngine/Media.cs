// Stand-in for Unity's camera, sound and animation (not Unity's code). The camera is orthographic on a
// fixed 1080x1920 screen, 100 pixels a unit; AudioSource is a device, so it only logs what would sound;
// Animator plays its first clip when enabled (its default state) or the one asked for, over time, and
// sends each event to the object when its time is passed.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main;
        void Awake() => main = this;
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * 100 + 540, p.y * 100 + 960, 0);
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - new Vector2(540, 960) - (Vector2)rect.position;
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public void PlayOneShot(AudioClip clip)
        {
            if (!mute) Debug.Log("sound: " + clip.name);
        }
    }

    public class ParticleSystem : Component { }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        AnimationClip playing;
        float time;

        public static int StringToHash(string name) => name.GetHashCode();

        public void Play(int stateNameHash) => Play(runtimeAnimatorController?.animationClips.FirstOrDefault(c => StringToHash(c.name) == stateNameHash));
        public void Play(string stateName) => Play(StringToHash(stateName));

        void OnEnable() => Play(runtimeAnimatorController?.animationClips.FirstOrDefault());

        void Play(AnimationClip clip)
        {
            playing = clip;
            time = -1;
        }

        void Update()
        {
            if (playing == null) return;
            float before = time;
            time = System.Math.Max(time, 0) + Time.deltaTime;
            var clip = playing;
            if (time >= clip.length) playing = null;
            foreach (var e in clip.events.Where(e => e.time > before && (e.time <= time || playing == null)))
            {
                gameObject.SendMessage(e.functionName);
            }
        }
    }
}
