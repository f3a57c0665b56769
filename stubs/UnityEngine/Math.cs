// Stand-in for the Unity engine: vectors, rotation, Mathf, Color and Rect.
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

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static float Distance(Vector2 a, Vector2 b) => Vector3.Distance(a, b);
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta) =>
            Vector3.MoveTowards(current, target, maxDistanceDelta);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = b - a;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        /// <summary>Moves at most maxDistanceDelta toward target and lands exactly on it.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0)
            {
                return target;
            }
            var d = target - current;
            float s = maxDistanceDelta / distance;
            return new Vector3(current.x + d.x * s, current.y + d.y * s, current.z + d.z * s);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>Holds the Euler angles only: nothing here composes rotations.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
        public static Color red => new Color { r = 1, a = 1 };
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
