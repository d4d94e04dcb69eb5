// A stand-in for the Unity engine, not its code: animator, audio, camera, sprites, UI and TextMeshPro.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    // Keeps its parameters; a bool listed in events that turns true sends the message of that name,
    // as an animation event at the end of a clip would.
    public class Animator : Behaviour
    {
        public string[] events = { };
        readonly Dictionary<string, object> parameters = new();

        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetBool(string name, bool value)
        {
            bool was = parameters.TryGetValue(name, out var old) && (bool)old;
            parameters[name] = value;
            if (value && !was && events.Contains(name)) gameObject.SendMessage(name);
        }
    }

    // A blank clip with a name and a length.
    public class AudioClip : Object
    {
        public float length;
    }

    // No sound comes out: the source keeps its clip, whether it plays, and the clips it played.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public List<AudioClip> played = new();

        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }

        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    // Orthographic, size 5, on a 1920x1080 screen.
    public class Camera : Behaviour
    {
        public static Camera main =>
            Engine.objects.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3((position.x - eye.x) * 108 + 960, (position.y - eye.y) * 108 + 540, position.z - eye.z);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        public float maxValue = 1;
        public Transform fillRect;
        [SerializeField] float current;

        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0, maxValue);
        }

        public float normalizedValue => maxValue > 0 ? current / maxValue : 0;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text;
        public UnityEngine.Color color;
    }

    public class TextMeshPro : TMP_Text { }
    public class TextMeshProUGUI : TMP_Text { }
}
