// Stand-in for the Unity engine's scene and player loop: the objects placed in the scene and every
// clone run, frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<Component> started = new HashSet<Component>();

        // Empties the scene and the input, for a new layout.
        public static void Clear()
        {
            objects.Clear();
            started.Clear();
            Input.Clear();
        }
        public static void Add(GameObject gameObject)
        {
            objects.Add(gameObject);
        }

        // One frame with these keys held and this wheel value: Start on each new component, until none
        // is left, then Update and OnRenderObject on each, skipping what was destroyed.
        public static void Frame(IEnumerable<KeyCode> keys, float wheel)
        {
            Input.NextFrame(keys, wheel);
            GL.NextFrame();
            List<Component> fresh;
            while ((fresh = Live().Where(c => !started.Contains(c)).ToList()).Count > 0)
            {
                foreach (Component component in fresh)
                {
                    started.Add(component);
                    Call(component, "Start");
                }
            }
            List<Component> running = Live().ToList();
            foreach (string name in new[] { "Update", "OnRenderObject" })
            {
                foreach (Component component in running)
                {
                    Call(component, name);
                }
            }
            objects.RemoveAll(o => o == null);
            started.RemoveWhere(c => c == null);
        }

        static IEnumerable<Component> Live() => objects.Where(o => o != null).SelectMany(o => o.components);

        // Finds the method by name whatever its access, on base classes too, as the engine does.
        static void Call(Component component, string name)
        {
            if (component == null)
            {
                return;
            }
            for (Type type = component.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }
}
