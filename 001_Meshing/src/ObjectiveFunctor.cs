/// <summary>
/// A one-variable objective for MinimumSearch: functorMethod gives its value at x.
/// </summary>
internal abstract class ObjectiveFunctor<T> where T : new()
{
    public abstract double functorMethod(double x);
}

/// <summary>
/// An objective that depends on mesh data of coordinate type T and index type V.
/// </summary>
internal abstract class ParameterizedObjective<T, V> : ObjectiveFunctor<T> where T : new() where V : new()
{
}

/// <summary>
/// Call-site signatures of MinimumSearch's runtime-bound searches, whose bounds, position and value
/// are passed by reference.
/// </summary>
internal delegate void SiteDelegate<T0, T1, T2, T3, T4, T5, T6, T7, T8>(T0 site, T1 type, ref T2 lower, ref T3 position, ref T4 upper, T5 objective, T6 mode, T7 steps, ref T8 value);

internal delegate void SiteDelegateWithBounds<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9>(T0 site, T1 type, ref T2 lower, ref T3 position, ref T4 upper, T5 objective, T6 mode, T7 valueTolerance, T8 positionTolerance, ref T9 value);
