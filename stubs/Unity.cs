// A plain stand-in for the Unity engine, UGUI and TextMesh Pro: only what UGUITemplateItem.cs,
// the start and the tests use. Its objects hold values and render nothing; adding a component
// sends it OnEnable and OnValidate, as the Unity editor does.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            foreach (var message in new[] { "OnEnable", "OnValidate" })
            {
                typeof(T).GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            }
            return component;
        }
    }

    /// <summary>
    /// Here a component's name is its own property, null unless it is set, whereas Unity's
    /// Component.name reads its GameObject's name.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Transform : Component
    {
        public Transform parent;

        public Transform root { get { return parent == null ? this : parent.root; } }
    }

    public class MonoBehaviour : Component
    {
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public override string ToString() { return $"RGBA({r}, {g}, {b}, {a})"; }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
    }

    public static class Mathf
    {
        public static int Min(int a, int b) { return Math.Min(a, b); }
    }

    public static class Debug
    {
        /// <summary>
        /// This stub prints the context's name into the message. Unity's Debug.Log doesn't print
        /// it; it only uses the context to highlight the object in the console.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Console.WriteLine($"{message} (context: {context?.name})");
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
        public int    order;
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public record struct ColorBlock(Color normalColor, Color pressedColor);

    public class Selectable : MonoBehaviour
    {
        public ColorBlock colors;
    }

    public class Image : MonoBehaviour
    {
        public Color  color;
        public Sprite sprite;
    }
}

namespace TMPro
{
    [Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2 }

    public enum FontWeight { Regular, Bold }

    public enum TextAlignmentOptions { Left, Center, Right }

    public class TMP_FontAsset : UnityEngine.ScriptableObject
    {
    }

    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public TMP_FontAsset        font;
        public FontStyles           fontStyle;
        public float                fontSize;
        public UnityEngine.Color    color;
        public TextAlignmentOptions alignment;
    }
}
