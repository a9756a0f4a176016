/*
 * Holds three object references, built from three values or from a pair plus a third value, and
 * gives them back through Deconstruct.
 */
using System;

#pragma warning disable 1591

internal sealed class ObjectTriple
{
    public object first;

    public object second;

    public object Third;

    public ObjectTriple()
    {

    }

    public ObjectTriple(object first, object second, object third)
    {
        this.first = first;
        this.second = second;
        Third = third;
    }

    /// <summary>
    /// Takes first and second from the pair's items; a null pair throws on access.
    /// </summary>
    public ObjectTriple(Tuple<object, object> pair, object third)
    {
        first = pair.Item1;
        second = pair.Item2;
        Third = third;
    }

    /// <summary>
    /// Uses ref instead of out parameters, so callers must assign the variables first, and the C#
    /// deconstruction syntax cannot call it.
    /// </summary>
    public void Deconstruct(ref object first, ref object second, ref object third)
    {
        first = this.first;
        second = this.second;
        third = Third;
    }
}
