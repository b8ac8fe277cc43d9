using System;

using Vintasoft.Imaging;
using Vintasoft.Imaging.Codecs;
using Vintasoft.Imaging.Codecs.Encoders;

/// <summary>
/// Contains a method that computes the hash code of a string.
/// </summary>
internal sealed class HashHelper
{

    #region Static methods

    /// <summary>
    /// Returns the hash code of string.
    /// </summary>
    /// <param name="value">String.</param>
    /// <returns>A hash code.</returns>
    internal static uint ComputeHash(string value)
    {
        // A null string hashes to 0, while an empty string hashes to 2166136261.
        uint hash = 0;
        if (value != null)
        {
            hash = 2166136261;
            // This is 32-bit FNV-1a. It relies on unchecked wrap-around of the multiplication, so
            // in a checked context it would throw OverflowException.
            for (int i = 0; i < value.Length; i++)
                hash = (value[i] ^ hash) * 16777619;
        }
        return hash;
    }

    #endregion

}
