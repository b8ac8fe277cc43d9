/*
 * Disposable cursor over indexed bytes that can read a byte, pass a byte in and out by ref, reset,
 * and clone itself.
 */
using System;

internal interface IByteCursor : IDisposable
{
    int Available();

    void ReadByteAt(int index, out byte value);

    void ExchangeByteAt(int index, ref byte value);

    void Reset();

    IByteCursor Clone();
}
