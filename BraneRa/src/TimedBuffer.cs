/*
 * Mutable reference holder for a byte array slice, given by Offset and Count, together with a
 * DateTime stamp.
 */
using System;

internal sealed class TimedBuffer
{
    public byte[] Buffer;

    public int Offset;

    public int Count;

    public DateTime Timestamp;
}
