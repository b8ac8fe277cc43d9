/// <summary>
/// Contract for a transform that reports its input and output block sizes and works between two
/// buffers at the given offsets.
/// </summary>
internal interface IBlockTransform
{
    int InputBlockSize();

    int OutputBlockSize();

    int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset);
}
