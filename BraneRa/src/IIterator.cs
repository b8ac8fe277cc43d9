/*
 * Typed iterator that adds a T-returning Current to the untyped enumerator and also requires
 * Release.
 */
using System.Runtime.CompilerServices;

internal interface IIterator<T> : INonGenericEnumerator, IReleasable
{
    [SpecialName]
    T Current();
}
