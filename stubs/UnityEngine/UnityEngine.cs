// Stand-in for the parts of the Unity engine that the scripts call; it is not the engine. No
// renderer: each change that would show on screen is printed instead, one line each, starting with
// the object's name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public override string ToString()
        {
            return name;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Calls the script's method of that name, public or private, as the engine calls Start and
        /// Update.
        /// </summary>
        public void SendMessage(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
        }

        /// <summary>
        /// Stands in for the renderer: prints a value that changes on screen.
        /// </summary>
        protected void Show(string what, object before, object after)
        {
            if (!Equals(before, after))
            {
                Debug.Log(gameObject.name + " " + what + ": " + (after ?? "none"));
            }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The objects of the loaded scene, which GameObject.Find searches.
        /// </summary>
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            sceneObjects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return sceneObjects.Find(gameObject => gameObject.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(component => component is T);
        }

        public void SetActive(bool value)
        {
            if (value != activeSelf)
            {
                Debug.Log(name + (value ? " shown" : " hidden"));
            }
            activeSelf = value;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color black { get { return new Color(0f, 0f, 0f); } }
        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class Sprite : Object
    {
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// The mouse as the host sets it for one frame.
    /// </summary>
    public static class Input
    {
        internal static int buttonDown = -1;
        internal static int buttonUp = -1;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == buttonDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == buttonUp;
        }
    }

    /// <summary>
    /// Shows one world unit per screen unit, so screen point 3.5,4.5 is over tile 3,4.
    /// </summary>
    public class Camera
    {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Loads the asset at path under the Resources folder beside the program, or gives null
        /// when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, name + ".*").Length == 0)
            {
                return null;
            }
            return new T { name = name };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Debug.Log("Loading scene " + sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// What Text and Image share: a colour.
    /// </summary>
    public class Graphic : Component
    {
        private Color shownColor = Color.white;

        public Color color
        {
            get { return shownColor; }
            set { Show("color", shownColor, value); shownColor = value; }
        }
    }

    public class Text : Graphic
    {
        private string shownText = "";

        public int fontSize;

        public string text
        {
            get { return shownText; }
            set { Show("text", shownText, value); shownText = value; }
        }
    }

    public class Image : Graphic
    {
        private Sprite shownSprite;

        public Sprite overrideSprite
        {
            get { return shownSprite; }
            set { Show("sprite", shownSprite, value); shownSprite = value; }
        }
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Dropdown : Component
    {
        public int value;
    }
}
