// Stand-in for the Unity engine: components on game objects, Awake on AddComponent, and a
// coroutine run at once to its end, nested ones where they are yielded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject
    {
        public string name;

        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class GameObject
    {
        private readonly List<Component> components = new();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            // Only a non-public Awake visible on the added type is found here, so a public Awake
            // or a private one on a base class is not run, whereas Unity calls either.
            type.GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator nested)
                    StartCoroutine(nested);
            }
        }
    }

    public class Texture
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new() { texture = texture };
    }

    public record struct Rect(float x, float y, float width, float height);

    public record struct Vector2(float x, float y);

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
    }
}
