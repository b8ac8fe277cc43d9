/// <summary>
/// Mutable value type holding a pair of integer bounds, Start and End.
/// </summary>
internal struct IndexRange
{
    public int Start;

    public int End;
}
