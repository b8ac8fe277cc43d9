/// <summary>
/// Single Release operation, which every IIterator&lt;T&gt; implementation must also provide.
/// </summary>
internal interface IReleasable
{
    void Release();
}
