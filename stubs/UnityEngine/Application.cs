// Stand-in for the Unity engine's player: levels, the frame loop, time, input, screen, camera,
// saved preferences and the log. The host (example/, tests/) sets what the engine would read
// from the device and the build settings, and calls RunFrame once a frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        // The build settings' list of levels: a level's index is its place here.
        public static string[] levelNames = new string[0];
        // Told the name of each level that loads, so that the host builds its objects.
        public static Action<string> onLevelLoad;
        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(int index) => LoadLevel(levelNames[index]);

        public static void LoadLevel(string name)
        {
            loadedLevel = Array.IndexOf(levelNames, name);
            loadedLevelName = name;
            foreach (var go in GameObject.scene.Where(g => !g.kept).ToList())
                Object.Destroy(go);
            onLevelLoad?.Invoke(name);
        }

        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            MonoBehaviour.RunFrame();
        }

        // A fresh start of the player: empty scene, no saved preferences, nothing held.
        public static void Reset()
        {
            GameObject.scene.ToList().ForEach(Object.Destroy);
            MonoBehaviour.Reset();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1f;
            Time.time = Time.deltaTime = 0f;
            Input.mousePosition = default;
            Input.mouseButtonHeld = Input.wasHeld = false;
            Input.keyPressed = KeyCode.None;
            Debug.unityLogger.logEnabled = true;
            levelNames = new string[0];
            onLevelLoad = null;
            loadedLevel = 0;
            loadedLevelName = null;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        // Set by the host before a frame.
        public static Vector3 mousePosition;
        public static bool mouseButtonHeld;
        public static KeyCode keyPressed;
        internal static bool wasHeld, down, up;
        static KeyCode keyDown;

        internal static void NextFrame()
        {
            down = mouseButtonHeld && !wasHeld;
            up = wasHeld && !mouseButtonHeld;
            wasHeld = mouseButtonHeld;
            keyDown = keyPressed;
            keyPressed = KeyCode.None;
        }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && wasHeld;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyDown;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static float dpi = 320f;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main =>
            GameObject.scene.Where(g => g.activeSelf).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Orthographic: the screen's height spans twice the size, centred on the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Screen.height;
            var eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * unit,
                eye.y + (position.y - Screen.height / 2f) * unit, eye.z + position.z);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
        public static void Save() { }
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();

        public static void Log(object message)
        {
            if (unityLogger.logEnabled)
                Console.WriteLine(message);
        }
    }
}
