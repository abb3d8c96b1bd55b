// Stand-in for the Unity engine's value types and components: plain data that the scripts set
// and read back. Nothing is drawn or heard, and physics only adds forces to a velocity.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static float Distance(Vector2 a, Vector2 b) => Vector3.Distance(a, b);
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    // Held as Euler angles in degrees.
    public struct Quaternion
    {
        /// <summary>
        /// Angles stay as set, unnormalised: -6 reads back as -6, where Unity's eulerAngles would
        /// return 354.
        /// </summary>
        public Vector3 eulerAngles;

        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180f / MathF.PI;

        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Abs(float f) => MathF.Abs(f);
        public static float Atan(float f) => MathF.Atan(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    public enum KeyCode { None, D }

    public class HideInInspector : Attribute { }

    public class Sprite : Object { }

    public class Material : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class LineRenderer : Behaviour
    {
        public Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;
        public Color startColor, endColor;
        public Material material;
        public bool useWorldSpace;

        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }

    // Records the clip last played; clips never end, as nothing is animated here.
    public class Animation : Behaviour
    {
        string playing;

        public bool isPlaying => playing != null;
        public void Play() => playing = "";
        public void Play(string animation) => playing = animation;
        public bool IsPlaying(string name) => playing == name;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Stays true once played, as nothing ends; Unity's turns false when the clip finishes.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public class CircleCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        /// <summary>
        /// Velocity never moves the body here: there is no gravity or integration, so positions
        /// change only when scripts set them.
        /// </summary>
        public Vector2 velocity;

        /// <summary>
        /// Adds the force straight to the velocity; Unity's default force mode divides by mass and
        /// scales by the physics step.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            velocity.x += force.x;
            velocity.y += force.y;
        }

        // The force is given in the object's own axes, turned by its z rotation.
        public void AddRelativeForce(Vector2 relativeForce)
        {
            float angle = transform.rotation.eulerAngles.z * MathF.PI / 180f;
            AddForce(new Vector2(relativeForce.x * MathF.Cos(angle) - relativeForce.y * MathF.Sin(angle),
                relativeForce.x * MathF.Sin(angle) + relativeForce.y * MathF.Cos(angle)));
        }
    }

    // What the host hands OnCollisionEnter2D: the other object of the collision.
    public class Collision2D
    {
        public GameObject gameObject;
    }
}
