/// <summary>
/// Record that reports an integer kind, a byte payload, and a long size.
/// </summary>
internal interface IRecordSource
{
    int Kind();

    byte[] Payload();

    long Size();
}
