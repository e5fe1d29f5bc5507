/*
 * Defines an attribute that carries one string on any kind of target, and a one-byte boolean
 * struct that stores its value as a byte. The struct compares and hashes by that byte and converts
 * implicitly to and from bool, so it can take the place of bool fields in fixed one-byte layouts.
 */
using System;
using System.Runtime.InteropServices;

namespace SharpDX
{
    [System.AttributeUsage(System.AttributeTargets.All)]
    public class TagAttribute : Attribute
    {
        public string Value { get; private set; }

        public TagAttribute(string value)
        {
            this.Value = value;
        }
    }

    /// <summary>
    /// Represents a boolean value of 1 byte that is compatible with HLSL bool
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [Serializable]
    public struct Bool1 : IEquatable<Bool1>
    {
        private byte boolValue;

        public Bool1(bool boolValue)
        {
            // Convert.ToByte maps true to 1 and false to 0, so values built here hold 0 or 1.
            this.boolValue = Convert.ToByte(boolValue);
        }

        public bool Equals(Bool1 other)
        {
            return boolValue == other.boolValue;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is Bool1 && Equals((Bool1)obj);
        }

        public override int GetHashCode()
        {
            return boolValue;
        }

        public static bool operator ==(Bool1 left, Bool1 right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Bool1 left, Bool1 right)
        {
            return !left.Equals(right);
        }

        public static implicit operator bool(Bool1 booleanValue)
        {
            // Any nonzero byte reads as true here, while Equals compares the raw bytes.
            return booleanValue.boolValue != 0;
        }

        public static implicit operator Bool1(bool boolValue)
        {
            return new Bool1(boolValue);
        }

        public override string ToString()
        {
            return string.Format("{0}", (boolValue != 0));
        }
    }
}
