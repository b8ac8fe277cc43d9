/// <summary>
/// Typed sequence whose GetEnumerator returns an IIterator&lt;T&gt;, and which can still be walked
/// untyped through IIterable.
/// </summary>
internal interface IGenericEnumerable<T> : IIterable
{
    IIterator<T> GetEnumerator();
}
