// Stands in for the Unity engine's built-in components and services: renderers, camera, animator,
// colliders and physics, the log, gizmos and the application. Nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Material
    {
        public Color color = Color.white;

        public void SetColor(string propertyName, Color value)
        {
            if (propertyName == "_Color")
                color = value;
        }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Projector : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 800;
        public int pixelHeight = 600;

        /// <summary>
        /// The first enabled camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }
    }

    public struct AnimatorStateInfo
    {
        string stateName;

        internal AnimatorStateInfo(string stateName)
        {
            this.stateName = stateName;
        }

        public bool IsName(string name)
        {
            return stateName == name;
        }
    }

    /// <summary>
    /// A played state lasts clipLength seconds of game time, then the animator is back in its
    /// default state.
    /// </summary>
    public class Animator : Behaviour
    {
        public float clipLength = 1;
        string state = "";
        float timeLeft;

        public void Play(string stateName)
        {
            state = stateName;
            timeLeft = clipLength;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state);
        }

        void Update()
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
                state = "";
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Whether the sphere overlaps a box collider, unrotated, on one of the mask's layers.
        /// Touching is not overlapping.
        /// </summary>
        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                Vector3 offset = position - box.transform.position - box.center;
                float dx = Math.Max(Math.Abs(offset.x) - box.size.x / 2, 0);
                float dy = Math.Max(Math.Abs(offset.y) - box.size.y / 2, 0);
                float dz = Math.Max(Math.Abs(offset.z) - box.size.z / 2, 0);
                if ((layerMask & 1 << box.gameObject.layer) != 0 && dx * dx + dy * dy + dz * dz < radius * radius)
                    return true;
            }
            return false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// There is no scene view to draw on, so gizmos draw nothing.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}
