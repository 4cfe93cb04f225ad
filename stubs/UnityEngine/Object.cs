// Stand-in for the Unity engine's objects, components and transforms: only the members the scripts
// call, and what the example needs to build a scene.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        static bool Gone(Object o) => o is null || o.destroyed;
        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        // The clone joins the running scene with a copy of each component, and starts before its first Update.
        public static GameObject Instantiate(GameObject original)
        {
            if (original == null)
            {
                throw new System.ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject clone = new GameObject();
            clone.components.Clear();
            foreach (Component component in original.components)
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            Scene.Add(clone);
            return clone;
        }

        // Takes the object out of the scene at once; the scene list drops it at the end of the frame.
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject()
        {
            AddComponent<Transform>();
        }
        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Component GetComponent(string type) => gameObject.GetComponent(type);
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        Vector3 rightAxis = Vector3.right;
        Vector3 upAxis = Vector3.up;
        Vector3 forwardAxis = Vector3.forward;

        public Vector3 right => rightAxis;
        // Setting it turns the object to face that way, world up kept up; a zero vector leaves it as it was.
        public Vector3 forward
        {
            get => forwardAxis;
            set
            {
                Vector3 facing = value.normalized;
                if (facing == Vector3.zero)
                {
                    return;
                }
                forwardAxis = facing;
                Vector3 side = Vector3.Cross(Vector3.up, forwardAxis).normalized;
                rightAxis = side == Vector3.zero ? rightAxis : side;
                upAxis = Vector3.Cross(forwardAxis, rightAxis);
            }
        }
        public Vector3 TransformDirection(Vector3 direction) => rightAxis * direction.x + upAxis * direction.y + forwardAxis * direction.z;
        public void LookAt(Vector3 worldPosition)
        {
            forward = worldPosition - position;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float radians = angle * System.MathF.PI / 180;
            axis.Normalize();
            position = point + Rotate(position - point, axis, radians);
            rightAxis = Rotate(rightAxis, axis, radians);
            upAxis = Rotate(upAxis, axis, radians);
            forwardAxis = Rotate(forwardAxis, axis, radians);
        }
        static Vector3 Rotate(Vector3 v, Vector3 axis, float radians)
        {
            return v * Mathf.Cos(radians) + Vector3.Cross(axis, v) * Mathf.Sin(radians) + axis * (Vector3.Dot(axis, v) * (1 - Mathf.Cos(radians)));
        }
    }

    public class Camera : Component
    {
        public float orthographicSize;

        // The first camera in the scene.
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in Scene.objects)
                {
                    if (gameObject != null && gameObject.GetComponent("Camera") is Camera camera)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    public class Material : Object
    {
        public bool SetPass(int pass) => true;
    }
}
