/// <summary>
/// Abstract supplier that hands out one byte per call to NextByte.
/// </summary>
internal abstract class ByteSource
{
    public abstract byte NextByte();
}
