// A plain stand-in for the Unity engine (not Unity's code): camera, sprites, UI and animators without any drawing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // orthographic, on a 1920x1080 screen
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / (orthographicSize * aspect) * 960 + 960, (p.y - c.y) / orthographicSize * 540 + 540, p.z - c.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Color color = Color.white;
    }

    // an animation clip's events: at each time the method is called on the animator's object
    public sealed class Clip
    {
        internal readonly string state;
        internal readonly string[] conditions;
        internal readonly float length;
        internal readonly bool loop;
        internal readonly (float time, string method)[] events;

        // key: a state, trigger or bool name, then "|int=value" conditions, e.g. "attack|combo=2"
        public Clip(string key, float length, bool loop, params (float time, string method)[] events)
        {
            var parts = key.Split('|');
            state = parts[0];
            conditions = parts.Skip(1).ToArray();
            this.length = length;
            this.loop = loop;
            this.events = events;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, int> ints = new Dictionary<string, int>();
        Clip[] clips = new Clip[0];
        string entry;
        Clip current;
        float time;
        int next;
        bool fresh;

        // host call: the clips of this animator, and the state it plays when enabled
        public void SetClips(string entryState, params Clip[] clips)
        {
            entry = entryState;
            this.clips = clips;
        }

        public void Play(string stateName) => Begin(stateName);
        public void SetTrigger(string name) => Begin(name);
        public void SetInteger(string name, int value) => ints[name] = value;

        public void SetBool(string name, bool value)
        {
            bool was = bools.TryGetValue(name, out var b) && b;
            bools[name] = value;
            if (value && !was) Begin(name);
        }

        // a clip already playing goes on; unknown names change nothing
        void Begin(string key)
        {
            var clip = clips.FirstOrDefault(c => c.state == key && c.conditions.All(x =>
                ints.TryGetValue(x.Split('=')[0], out var v) && v.ToString() == x.Split('=')[1]));
            if (clip == null || clip == current) return;
            current = clip;
            time = 0;
            next = 0;
        }

        // enabled again: parameters reset, the entry state plays from the next frame
        void OnEnable()
        {
            bools = new Dictionary<string, bool>();
            ints = new Dictionary<string, int>();
            current = null;
            fresh = true;
            if (entry != null) Begin(entry);
        }

        internal void Advance(float dt)
        {
            if (fresh) { fresh = false; return; }
            var clip = current;
            if (clip == null) return;
            time += dt;
            while (current == clip && next < clip.events.Length && clip.events[next].time <= time)
                Host.Call(gameObject, clip.events[next++].method);
            if (current != clip || time < clip.length) return;
            if (clip.loop) { time -= clip.length; next = 0; }
            else { current = null; if (entry != null) Begin(entry); }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
