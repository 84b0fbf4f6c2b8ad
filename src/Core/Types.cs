using System;
using System.Collections.Generic;
using System.Globalization;

namespace Core
{
    /// <summary>
    /// A 2D position in world or normalized screen units. Sent on the wire as two floats.
    /// </summary>
    public struct Pos
    {
        public float x;
        public float y;

        public Pos(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public void Set(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Component-wise division, e.g. pixels divided by the screen size.
        /// </summary>
        public static Pos operator /(Pos a, Pos b)
        {
            return new Pos(a.x / b.x, a.y / b.y);
        }

        public static bool operator ==(Pos a, Pos b)
        {
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Pos a, Pos b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Pos && this == (Pos)obj;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", x, y);
        }
    }

    /// <summary>
    /// A whole-tile coordinate or size.
    /// </summary>
    public struct Spot
    {
        public int x;
        public int y;

        public void Set(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public Pos ToPos()
        {
            return new Pos(x, y);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public void Set(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// None is 0, so a mover that was never told to move reads as standing still.
    /// </summary>
    public enum TileDir
    {
        None,
        Left,
        Right,
    }

    /// <summary>
    /// The order matters: IsDestroyed tests LifetimeState &gt;= BeingDestroyed.
    /// </summary>
    public enum LifetimeStates
    {
        Alive = 0,
        BeingDestroyed,
        DestroyComplete,
    }

    /// <summary>
    /// Named by the client timeline aliases; it holds no events of its own.
    /// </summary>
    public static class TimelineEvents
    {
    }

    public static class Num
    {
        public static int Round(float value)
        {
            return (int)Math.Round(value);
        }

        /// <summary>
        /// Raises value to min when it is below it.
        /// </summary>
        public static void ClampLow(ref float value, float min)
        {
            if (value < min)
                value = min;
        }
    }

    /// <summary>
    /// Culture-independent parsing that falls back to a default instead of throwing.
    /// </summary>
    public static class Convert
    {
        public static int ToInt(string text, int valueDefault)
        {
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : valueDefault;
        }

        public static float ToFloat(string text, float valueDefault)
        {
            float value;
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : valueDefault;
        }
    }

    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value under key, or the type's default when the key is missing.
        /// </summary>
        public static V Find<K, V>(this Dictionary<K, V> dictionary, K key)
        {
            V value;
            dictionary.TryGetValue(key, out value);
            return value;
        }
    }
}
