// Stand-in for Unity's UnityEngine (not the real engine): scene objects and components, no rendering and no real physics.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The object goes at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Casts to GameObject, so destroying a component throws here, while Unity removes just
            // that component.
            Engine.destroyed.Add((GameObject)obj);
        }

        public static Object Instantiate(Object original)
        {
            GameObject source = (GameObject)original;
            GameObject clone = new GameObject(source.name + "(Clone)") { layer = source.layer };
            clone.SetActive(source.activeSelf);
            clone.transform.position = source.transform.position;
            foreach (Component component in source.components)
            {
                // Components are copied field by field, so references they hold stay shared. Unity
                // would point references to the source's own parts at the clone's parts instead.
                clone.components.Add(component.CloneTo(clone));
            }
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.ActiveComponents().OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public int layer;
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A component without the method is skipped silently, whereas Unity's default SendMessage
        /// reports an error when no component receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToList())
            {
                component.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody2D rigidbody2D { get { return gameObject.GetComponent<Rigidbody2D>(); } }

        // Calls the named method, private too; does nothing where there is none.
        internal object Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return null;
            }
            object[] values = args.Take(method.GetParameters().Length).ToArray();
            return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, values, null);
        }

        internal Component CloneTo(GameObject owner)
        {
            Component clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            clone.awoken = clone.started = false;
            return clone;
        }
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine, owner = gameObject };
            coroutine.Step();
            if (!coroutine.done)
            {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time));
        }

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal GameObject owner;
        internal bool done;
        internal Coroutine waitFor;
        internal int wakeFrame;

        internal bool Ready { get { return (waitFor == null || waitFor.done) && Engine.frame >= wakeFrame; } }

        internal void Step()
        {
            done = !routine.MoveNext();
            if (done)
            {
                return;
            }
            waitFor = routine.Current as Coroutine;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            wakeFrame = Engine.frame + (wait == null ? 1 : Engine.Frames(wait.seconds));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
    }

    public struct Vector2
    {
        public float x, y;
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

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct LayerMask
    {
        public static string LayerToName(int layer)
        {
            return Engine.Layers[layer] ?? "";
        }
    }

    public sealed class ExecuteInEditMode : System.Attribute
    {
    }
}
