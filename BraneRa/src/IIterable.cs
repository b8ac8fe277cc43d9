/// <summary>
/// Untyped sequence that hands out its enumerator through GetEnumerator2.
/// </summary>
internal interface IIterable
{
    INonGenericEnumerator GetEnumerator2();
}
