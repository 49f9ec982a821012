// Stand-in for Unity's player loop (the stand-in's own, not Unity's API): the host builds scenes and runs frames of 1/30 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const int FramesPerSecond = 30;
        public static List<GameObject> Objects = new List<GameObject>();
        public static List<string> Drawn = new List<string>();
        public static List<string> Log = new List<string>();
        public static string[] Layers = new string[32];
        public static Action<int> Scenes;

        internal static int frame;
        internal static string clicked;
        internal static int? level;
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<GameObject> destroyed = new List<GameObject>();

        // The next OnGUI pass presses the button that shows this label.
        public static void Click(string label)
        {
            clicked = label;
        }

        public static void SendToAll(string message, object value)
        {
            foreach (GameObject gameObject in Objects.Where(o => o.activeSelf).ToList())
            {
                gameObject.SendMessage(message, value);
            }
        }

        // Runs the frames of the given time, one at the least.
        public static void Run(float seconds)
        {
            for (int count = Math.Max(1, Frames(seconds)); count > 0; count--)
            {
                Frame();
            }
        }

        internal static int Frames(float seconds)
        {
            // Rounds to whole frames of 1/30 s, so a 0.5 s wait is 15 frames, whereas Unity
            // measures elapsed time.
            return (int)Math.Round(seconds * FramesPerSecond);
        }

        internal static List<Component> ActiveComponents()
        {
            return Objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
        }

        static void Frame()
        {
            frame++;
            // Awake runs at the start of the next frame here, while Unity calls it as soon as the
            // component is added or the scene loads.
            foreach (Component component in ActiveComponents().Where(c => !c.awoken))
            {
                component.awoken = true;
                component.Call("Awake");
            }
            foreach (Component component in ActiveComponents().Where(c => !c.started))
            {
                component.started = true;
                IEnumerator routine = component.Call("Start") as IEnumerator;
                if (routine != null)
                {
                    ((MonoBehaviour)component).StartCoroutine(routine);
                }
            }
            foreach (Component component in ActiveComponents())
            {
                component.Call("Update");
            }
            foreach (Rigidbody2D body in ActiveComponents().OfType<Rigidbody2D>())
            {
                // Bodies only move by their velocity here, with no gravity, collisions or triggers
                // as in Unity's 2D physics.
                body.transform.position.x += body.velocity.x / FramesPerSecond;
                body.transform.position.y += body.velocity.y / FramesPerSecond;
            }
            foreach (Coroutine coroutine in coroutines.Where(c => c.Ready && Objects.Contains(c.owner)).ToList())
            {
                coroutine.Step();
            }
            coroutines.RemoveAll(c => c.done || !Objects.Contains(c.owner));
            Drawn.Clear();
            foreach (Component component in ActiveComponents())
            {
                component.Call("OnGUI");
            }
            clicked = null;
            Objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            if (level != null)
            {
                int next = level.Value;
                level = null;
                Objects.Clear();
                coroutines.Clear();
                Scenes(next);
            }
        }
    }
}
