/// <summary>
/// Untyped enumeration contract with MoveNext, an object-returning Current, and Reset.
/// </summary>
internal interface INonGenericEnumerator
{
    bool MoveNext();

    object Current();

    void Reset();
}
