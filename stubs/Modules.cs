// Stand-in for the Unity engine's components and static services (UnityEngine is not served by
// any registry), with the members that the game's scripts call and the host's part of each.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform _parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return _parent ? _parent.position + _parent.rotation * localPosition : localPosition; }
            set { localPosition = _parent ? Quaternion.Inverse(_parent.rotation) * (value - _parent.position) : value; }
        }

        public Quaternion rotation
        {
            get { return _parent ? _parent.rotation * localRotation : localRotation; }
            set { localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value; }
        }

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (_parent)
                {
                    _parent.children.Remove(this);
                }
                _parent = value;
                if (value)
                {
                    value.children.Add(this);
                }
                position = p;
                rotation = r;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }

        // In local space.
        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // The first enabled camera tagged MainCamera.
        public static Camera main { get { return Engine.all<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); } }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) { return name == state; }
    }

    public class Animator : Behaviour
    {
        // Set by the scene: how long a played state lasts before the entry state returns.
        public float stateLength = 1;
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string state;
        float stateTime;

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public void SetInteger(string name, int value) { parameters[name] = value; }

        public void Play(string stateName)
        {
            state = stateName;
            stateTime = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }

        void Update()
        {
            stateTime += Time.deltaTime;
            if (state != null && stateTime >= stateLength)
            {
                state = null;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public int timesPlayed;

        /// <summary>
        /// Play makes no sound in this stub and only counts calls, unlike Unity, which plays the
        /// source's clip.
        /// </summary>
        public void Play() { timesPlayed++; }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public class Texture : Object
    {
    }

    // A flat terrain at its own height.
    public class Terrain : Behaviour
    {
        public static Terrain activeTerrain { get { return Engine.all<Terrain>().FirstOrDefault(); } }

        /// <summary>
        /// SampleHeight always returns 0 here and ignores the position, unlike Unity, which samples
        /// the terrain's heightmap under that point.
        /// </summary>
        public float SampleHeight(Vector3 worldPosition) { return 0; }

        public Vector3 GetPosition() { return transform.position; }
    }

    public class HideInInspector : Attribute
    {
    }

    public static class RenderSettings
    {
        public static float fogDensity;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime stays at whatever the host sets, unlike Unity, which measures each frame's
        /// duration.
        /// </summary>
        public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>
    /// The host sets each axis or button by name; a button is down in the frame its value turns
    /// non-zero and up in the frame it turns back to zero.
    /// </summary>
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Dictionary<string, float> last = new Dictionary<string, float>();

        static float value(Dictionary<string, float> values, string name)
        {
            float v;
            values.TryGetValue(name, out v);
            return v;
        }

        /// <summary>
        /// GetAxis returns the host's raw value here, the same as GetAxisRaw, and gives 0 for a
        /// name never set, unlike Unity, which smooths axis input and throws for an axis that is
        /// not configured.
        /// </summary>
        public static float GetAxis(string axisName) { return value(axes, axisName); }

        public static float GetAxisRaw(string axisName) { return value(axes, axisName); }

        public static bool GetButtonDown(string buttonName) { return value(axes, buttonName) != 0 && value(last, buttonName) == 0; }

        public static bool GetButtonUp(string buttonName) { return value(axes, buttonName) == 0 && value(last, buttonName) != 0; }
    }

    public static class GUI
    {
        // The labels of the last OnGUI pass, and the one that the host clicks in the next.
        public static List<string> buttons = new List<string>();
        public static string click;

        /// <summary>
        /// DrawTexture has an empty body and draws nothing, unlike Unity, which renders the
        /// texture.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image)
        {
        }

        public static bool Button(Rect position, string text)
        {
            buttons.Add(text);
            return text == click;
        }
    }

    public static class Application
    {
        public static string loadedLevelName;

        // Done at the end of the frame.
        public static void LoadLevel(string name) { Engine.levelToLoad = name; }

        public static void Quit() { Engine.quit = true; }
    }
}
