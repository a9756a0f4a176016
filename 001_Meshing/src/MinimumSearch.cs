/*
 * Searches the interval [lower, upper] for the best value of an objective and returns the result
 * through ref parameters. It does this either by sampling equally spaced points or by repeatedly
 * halving a bracket around its midpoint. position and value receive the best point and its
 * objective value, and lower and upper are narrowed to a bracket around that point. A mode string
 * sets the direction: when it equals one resource string larger values win, when it equals the
 * other smaller values win, and any other string matches neither. Each search comes in two forms,
 * one evaluating an object objective through runtime-bound member calls and one calling an
 * ObjectiveFunctor's functorMethod directly, while the public entry points fix the mode and
 * forward, every call site being created on first use and cached in a static field of a nested
 * holder class.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

internal sealed class MinimumSearch
{
    public MinimumSearch()
    {
    }

    /// <summary>
    /// Forwards to a static member of this class whose name comes from a resource string, passing
    /// the larger-wins mode string. The objective argument is bound by its runtime type, so the
    /// overload chosen among this class's methods depends on what the objective actually is. lower,
    /// position, upper and value come back through ref.
    /// </summary>
    public static void StepForward(ref double lower, ref double position, ref double upper, object objective, uint steps, ref double value)
    {
        // The site is built once and kept in ForwardStepSites. Its argument infos mark this class
        // as a static receiver, the three bounds and value as ref, the objective as dynamic and
        // the mode as a constant.
        if (ForwardStepSites.ForwardStepSite == null)
        {
            ForwardStepSites.ForwardStepSite = CallSite<SiteDelegate<CallSite, Type, double, double, double, object, string, uint, double>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, ResourceStrings.GetString(1920780389), null, typeof(MinimumSearch), new CSharpArgumentInfo[8]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsRef, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsRef, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsRef, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsRef, null)
				}));
        }
        ForwardStepSites.ForwardStepSite.Target(ForwardStepSites.ForwardStepSite, typeof(MinimumSearch), ref lower, ref position, ref upper, objective, ResourceStrings.GetString(1920780402), steps, ref value);
    }

    /// <summary>
    /// Same forwarding as StepForward, but with the smaller-wins mode string held in text. It uses
    /// its own cached site in ForwardStepSiteCache, and the member name comes from a different
    /// resource string.
    /// </summary>
    public static void equal_step_min(ref double lower, ref double position, ref double upper, object objective, uint steps, ref double value)
    {
        string text = ResourceStrings.GetString(1920780410);
        if (ForwardStepSiteCache.ForwardStepInvokeSite == null)
        {
            ForwardStepSiteCache.ForwardStepInvokeSite = CallSite<SiteDelegate<CallSite, Type, double, double, double, object, string, uint, double>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, ResourceStrings.GetString(1920780162), null, typeof(MinimumSearch), new CSharpArgumentInfo[8]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsRef, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsRef, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsRef, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsRef, null)
				}));
        }
        ForwardStepSiteCache.ForwardStepInvokeSite.Target(ForwardStepSiteCache.ForwardStepInvokeSite, typeof(MinimumSearch), ref lower, ref position, ref upper, objective, text, steps, ref value);
    }

    /// <summary>
    /// Samples the objective at steps + 1 equally spaced points from lower to upper, keeps the best
    /// under mode, then shrinks [lower, upper] to one step either side of it, clamped to the old
    /// bounds. For example, lower = 0, upper = 10, steps = 5 gives step = 2 and samples 0, 2, 4, 6,
    /// 8, 10. A best point at 4 leaves lower = 2, upper = 6, while a best point at 0 leaves lower =
    /// 0, upper = 2.
    /// </summary>
    public static void equal_step_min(ref double lower, ref double position, ref double upper, object objective, string mode, uint steps, ref double value)
    {
        double start = lower;
        // steps is converted to double for the division. With steps = 0 the quotient is infinite
        // or NaN, the loop below never runs, and position and value stay at lower.
        double step = (upper - lower) / steps;
        // position is a ref argument and is also used as the running sample point, so bestPosition
        // tracks the winner separately until the end.
        double bestPosition = position = start;
        if (EqualStepSites.ValueConvertSite == null)
        {
            EqualStepSites.ValueConvertSite = CallSite<Func<CallSite, object, double>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(double), typeof(MinimumSearch)));
        }
        if (EqualStepSites.ValueSite == null)
        {
            // Each evaluation is a runtime-bound member call on objective with the position as its
            // argument, and a second site converts the object result to double. Both throw a
            // runtime binder exception if the objective has no matching member or the result
            // cannot convert.
            EqualStepSites.ValueSite = CallSite<Func<CallSite, object, double, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, ResourceStrings.GetString(1920773634), null, typeof(MinimumSearch), new CSharpArgumentInfo[2]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
				}));
        }
        value = EqualStepSites.ValueConvertSite.Target(EqualStepSites.ValueConvertSite, EqualStepSites.ValueSite.Target(EqualStepSites.ValueSite, objective, position));
        double bestValue = value;
        // The index starts at 1 because the start point was already evaluated. Points are reached
        // by repeated addition, so rounding can leave the last sample slightly off upper.
        for (uint index = 1u; index <= steps; index++)
        {
            position = position + step;
            if (EqualStepSites.StepConvertSite == null)
            {
                EqualStepSites.StepConvertSite = CallSite<Func<CallSite, object, double>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(double), typeof(MinimumSearch)));
            }
            if (EqualStepSites.StepValueSite == null)
            {
                // The loop has its own pair of cached sites, built with the same resource string
                // id for the member name as the start evaluation.
                EqualStepSites.StepValueSite = CallSite<Func<CallSite, object, double, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, ResourceStrings.GetString(1920773634), null, typeof(MinimumSearch), new CSharpArgumentInfo[2]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
				}));
            }
            value = EqualStepSites.StepConvertSite.Target(EqualStepSites.StepConvertSite, EqualStepSites.StepValueSite.Target(EqualStepSites.StepValueSite, objective, position));
            // Comparisons are strict, so on ties the earliest sample is kept. A mode equal to
            // neither string never updates, which leaves the result at lower with a bracket of
            // [lower, lower + step].
            if ((mode == ResourceStrings.GetString(1920780402) && value > bestValue) || (mode == ResourceStrings.GetString(1920780410) && value < bestValue))
            {
                bestValue = value;
                bestPosition = position;
            }
        }
        // Results are written back only after every sample is taken, and position, used as the
        // sample cursor, is reset to the winner.
        value = bestValue;
        position = bestPosition;
        // Clamping keeps the new bracket inside the old one, so a winner at either end yields a
        // bracket one step wide instead of two.
        lower = Math.Max(lower, position - step);
        upper = Math.Min(upper, position + step);
    }

    /// <summary>
    /// Same sampling and bracket shrinking as the object overload, but each evaluation calls
    /// functorMethod directly with no runtime binding or conversion sites.
    /// </summary>
    public static void equal_step_min<T>(ref double lower, ref double position, ref double upper, ObjectiveFunctor<T> objective, string mode, uint steps, ref double value) where T : new()
    {
        double start = lower;
        double step = (upper - lower) / steps;
        double bestPosition = position = start;
        value = objective.functorMethod(position);
        double bestValue = value;
        for (uint index = 1u; index <= steps; index++)
        {
            position += step;
            value = objective.functorMethod(position);
            if ((mode == ResourceStrings.GetString(1920780402) && value > bestValue) || (mode == ResourceStrings.GetString(1920780410) && value < bestValue))
            {
                bestValue = value;
                bestPosition = position;
            }
        }
        value = bestValue;
        position = bestPosition;
        lower = Math.Max(lower, position - step);
        upper = Math.Min(upper, position + step);
    }

    /// <summary>
    /// Casting the objective to object makes this call bind at compile time to the private object
    /// overload of dichotomic_min, with the larger-wins mode string. Evaluation then goes through
    /// runtime member calls on the ParameterizedObjective instance.
    /// </summary>
    public static void DichotomicMinimize<T, V>(ref double lower, ref double position, ref double upper, ParameterizedObjective<T, V> objective, double valueTolerance, double positionTolerance, ref double value) where T : new() where V : new()
    {
        MinimumSearch.dichotomic_min(ref lower, ref position, ref upper, (object)objective, ResourceStrings.GetString(1920780402), valueTolerance, positionTolerance, ref value);
    }

    /// <summary>
    /// Bracket search that keeps position at the exact midpoint of [lower, upper] and halves the
    /// bracket on every pass. It picks the half to keep by comparing the midpoint, end and
    /// quarter-point values under mode. On return, lower and upper bracket the reported position,
    /// and value holds the objective at that position.
    /// </summary>
    private static void dichotomic_min(ref double lower, ref double position, ref double upper, object objective, string mode, double valueTolerance, double positionTolerance, ref double value)
    {
        // position and value start at lower so that the early return below still reports an
        // evaluated point.
        position = lower;
        if (DichotomicSites.StartConvertSite == null)
        {
            DichotomicSites.StartConvertSite = CallSite<Func<CallSite, object, double>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(double), typeof(MinimumSearch)));
        }
        if (DichotomicSites.StartValueSite == null)
        {
            DichotomicSites.StartValueSite = CallSite<Func<CallSite, object, double, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, ResourceStrings.GetString(1920780175), null, typeof(MinimumSearch), new CSharpArgumentInfo[2]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
				}));
        }
        double leftPoint;
        double rightPoint;
        // Throughout the loop, lowerValue and upperValue hold the objective at the current lower
        // and upper bounds and value holds it at position. Every branch updates these together
        // with the bounds they belong to.
        double lowerValue = value = DichotomicSites.StartConvertSite.Target(DichotomicSites.StartConvertSite, DichotomicSites.StartValueSite.Target(DichotomicSites.StartValueSite, objective, lower));
        if (DichotomicSites.UpperConvertSite == null)
        {
            DichotomicSites.UpperConvertSite = CallSite<Func<CallSite, object, double>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(double), typeof(MinimumSearch)));
        }
        if (DichotomicSites.UpperValueSite == null)
        {
            DichotomicSites.UpperValueSite = CallSite<Func<CallSite, object, double, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, ResourceStrings.GetString(1920780180), null, typeof(MinimumSearch), new CSharpArgumentInfo[2]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
				}));
        }
        double upperValue = DichotomicSites.UpperConvertSite.Target(DichotomicSites.UpperConvertSite, DichotomicSites.UpperValueSite.Target(DichotomicSites.UpperValueSite, objective, upper));

        // An empty or inverted bracket returns here after both ends have been evaluated, leaving
        // position at lower and value at its objective value.
        if (lower >= upper) return;

        // For example, lower = 0 and upper = 8 put position at 4, and the first pass uses quarter
        // points 2 and 6.
        position = 0.5 * (lower + upper);
        if (DichotomicSites.MidConvertSite == null)
        {
            DichotomicSites.MidConvertSite = CallSite<Func<CallSite, object, double>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(double), typeof(MinimumSearch)));
        }
        if (DichotomicSites.MidValueSite == null)
        {
            DichotomicSites.MidValueSite = CallSite<Func<CallSite, object, double, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, ResourceStrings.GetString(1920780193), null, typeof(MinimumSearch), new CSharpArgumentInfo[2]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
				}));
        }
        value = DichotomicSites.MidConvertSite.Target(DichotomicSites.MidConvertSite, DichotomicSites.MidValueSite.Target(DichotomicSites.MidValueSite, objective, position));

        // The loop runs until the midpoint value is within valueTolerance of both end values, or
        // until both halves of the bracket are no wider than positionTolerance. The tests are
        // written as negated <= so that a NaN difference counts as not yet within tolerance.
        double leftValue, rightValue;

        // Each pass halves upper - lower while keeping position at the centre. From [0, 8] with
        // position 4, moving right gives [4, 8] with position 6, moving left gives [0, 4] with
        // position 2, and keeping the middle gives [2, 6] with position 4.
        do
        {
            leftPoint = 0.5 * (lower + position);
            rightPoint = 0.5 * (position + upper);
            // When the midpoint beats both ends, the best point lies inside the bracket, so both
            // quarter points are evaluated to choose the left half, the right half or the central
            // half.
            if ((mode == ResourceStrings.GetString(1920780402) && value > lowerValue && value > upperValue) || (mode == ResourceStrings.GetString(1920780410) && value < lowerValue && value < upperValue))
            {
                if (DichotomicSites.LeftConvertSite == null)
                {
                    DichotomicSites.LeftConvertSite = CallSite<Func<CallSite, object, double>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(double), typeof(MinimumSearch)));
                }
                if (DichotomicSites.LeftValueSite == null)
                {
                    DichotomicSites.LeftValueSite = CallSite<Func<CallSite, object, double, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, ResourceStrings.GetString(1920780206), null, typeof(MinimumSearch), new CSharpArgumentInfo[2]
						{
							CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
							CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
						}));
                }
                // Each quarter point is evaluated through its own cached site pair, and the member
                // name comes from its own resource string.
                leftValue = DichotomicSites.LeftConvertSite.Target(DichotomicSites.LeftConvertSite, DichotomicSites.LeftValueSite.Target(DichotomicSites.LeftValueSite, objective, leftPoint));
                if (DichotomicSites.RightConvertSite == null)
                {
                    DichotomicSites.RightConvertSite = CallSite<Func<CallSite, object, double>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(double), typeof(MinimumSearch)));
                }
                if (DichotomicSites.RightValueSite == null)
                {
                    DichotomicSites.RightValueSite = CallSite<Func<CallSite, object, double, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, ResourceStrings.GetString(1920780219), null, typeof(MinimumSearch), new CSharpArgumentInfo[2]
						{
							CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
							CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
						}));
                }
                rightValue = DichotomicSites.RightConvertSite.Target(DichotomicSites.RightConvertSite, DichotomicSites.RightValueSite.Target(DichotomicSites.RightValueSite, objective, rightPoint));
                // The left quarter point is tested first, so if both quarter points beat the
                // midpoint the left half is kept.
                if ((mode == ResourceStrings.GetString(1920780402) && leftValue > value) || (mode == ResourceStrings.GetString(1920780410) && leftValue < value))
                {
                    upper = position;
                    position = leftPoint;
                    upperValue = value;
                    value = leftValue;
                }
                else if ((mode == ResourceStrings.GetString(1920780402) && rightValue > value) || (mode == ResourceStrings.GetString(1920780410) && rightValue < value))
                {
                    lower = position;
                    position = rightPoint;
                    lowerValue = value;
                    value = rightValue;
                }
                else
                {
                    // Neither quarter point beats the midpoint, so the central half is kept and
                    // position and value stay as they are.
                    lower = leftPoint;
                    upper = rightPoint;
                    lowerValue = leftValue;
                    upperValue = rightValue;
                }
            }
            else if ((mode == ResourceStrings.GetString(1920780402) && upperValue > lowerValue) || (mode == ResourceStrings.GetString(1920780410) && upperValue < lowerValue))
            {
                lower = position;
                position = rightPoint;
                lowerValue = value;
                if (DichotomicSites.CompareConvertSite == null)
                {
                    DichotomicSites.CompareConvertSite = CallSite<Func<CallSite, object, double>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(double), typeof(MinimumSearch)));
                }
                if (DichotomicSites.CompareValueSite == null)
                {
                    DichotomicSites.CompareValueSite = CallSite<Func<CallSite, object, double, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, ResourceStrings.GetString(1920780224), null, typeof(MinimumSearch), new CSharpArgumentInfo[2]
						{
							CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
							CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
						}));
                }
                // Only one new evaluation is needed here, because the old midpoint becomes the new
                // lower end with its value already known.
                value = rightValue = DichotomicSites.CompareConvertSite.Target(DichotomicSites.CompareConvertSite, DichotomicSites.CompareValueSite.Target(DichotomicSites.CompareValueSite, objective, rightPoint));
            }
            else
            {
                // Mirror of the branch above: the old midpoint becomes the new upper end and only
                // the left quarter point is evaluated.
                upper = position;
                position = leftPoint;
                upperValue = value;
                if (DichotomicSites.ProbeConvertSite == null)
                {
                    DichotomicSites.ProbeConvertSite = CallSite<Func<CallSite, object, double>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(double), typeof(MinimumSearch)));
                }
                if (DichotomicSites.ProbeValueSite == null)
                {
                    DichotomicSites.ProbeValueSite = CallSite<Func<CallSite, object, double, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, ResourceStrings.GetString(1920780237), null, typeof(MinimumSearch), new CSharpArgumentInfo[2]
						{
							CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
							CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
						}));
                }
                value = leftValue = DichotomicSites.ProbeConvertSite.Target(DichotomicSites.ProbeConvertSite, DichotomicSites.ProbeValueSite.Target(DichotomicSites.ProbeValueSite, objective, leftPoint));
            }
        }
        while (!(Math.Max(Math.Abs(value - lowerValue), Math.Abs(value - upperValue)) <= valueTolerance) && (!(position - lower <= positionTolerance) || !(upper - position <= positionTolerance)));
        // After the loop, an end value may beat the midpoint. In that case the end is reported,
        // and if the midpoint also beats the far end the bracket shrinks to the half next to that
        // end. Only one of the two blocks can apply, since after the first block value equals
        // lowerValue, which already beat upperValue.
        if ((mode == ResourceStrings.GetString(1920780402) && lowerValue > value && lowerValue > upperValue) || (mode == ResourceStrings.GetString(1920780410) && lowerValue < value && lowerValue < upperValue))
        {
            if ((mode == ResourceStrings.GetString(1920780402) && value > upperValue) || (mode == ResourceStrings.GetString(1920780410) && value < upperValue))
            {
                upper = position;
            }
            position = lower;
            value = lowerValue;
        }
        // Mirror for the upper end: upper is reported, and lower moves up to the old midpoint when
        // the midpoint beats the lower end.
        if ((mode == ResourceStrings.GetString(1920780402) && upperValue > value && upperValue > lowerValue) || (mode == ResourceStrings.GetString(1920780410) && upperValue < value && upperValue < lowerValue))
        {
            if ((mode == ResourceStrings.GetString(1920780402) && value > lowerValue) || (mode == ResourceStrings.GetString(1920780410) && value < lowerValue))
            {
                lower = position;
            }
            position = upper;
            value = upperValue;
        }
    }

    /// <summary>
    /// Same midpoint-halving search as the object overload, but evaluating through functorMethod
    /// directly, with the quarter points declared inside the loop.
    /// </summary>
    private static void dichotomic_min<T>(ref double lower, ref double position, ref double upper, ObjectiveFunctor<T> objective, string mode, double valueTolerance, double positionTolerance, ref double value) where T : new()
    {
        position = lower;
        double lowerValue = value = objective.functorMethod(lower);
        double upperValue = objective.functorMethod(upper);
        // Returns after evaluating both ends when the bracket is empty or inverted, leaving
        // position at lower.
        if (lower >= upper) {
	        return;
        }
        position = 0.5 * (lower + upper);
        value = objective.functorMethod(position);
        double leftValue, rightValue;

        do
        {
            double leftPoint = 0.5 * (lower + position);
            double rightPoint = 0.5 * (position + upper);
            // Same three-way choice as the object overload: probe both quarter points when the
            // midpoint beats both ends, otherwise step toward the better end.
            if ((mode == ResourceStrings.GetString(1920780402) && value > lowerValue && value > upperValue) || (mode == ResourceStrings.GetString(1920780410) && value < lowerValue && value < upperValue))
            {
                leftValue = objective.functorMethod(leftPoint);
                rightValue = objective.functorMethod(rightPoint);
                if ((mode == ResourceStrings.GetString(1920780402) && leftValue > value) || (mode == ResourceStrings.GetString(1920780410) && leftValue < value))
                {
                    upper = position;
                    position = leftPoint;
                    upperValue = value;
                    value = leftValue;
                }
                else if ((mode == ResourceStrings.GetString(1920780402) && rightValue > value) || (mode == ResourceStrings.GetString(1920780410) && rightValue < value))
                {
                    lower = position;
                    position = rightPoint;
                    lowerValue = value;
                    value = rightValue;
                }
                else
                {
                    lower = leftPoint;
                    upper = rightPoint;
                    lowerValue = leftValue;
                    upperValue = rightValue;
                }
            }
            else if ((mode == ResourceStrings.GetString(1920780402) && upperValue > lowerValue) || (mode == ResourceStrings.GetString(1920780410) && upperValue < lowerValue))
            {
                lower = position;
                position = rightPoint;
                lowerValue = value;
                // A single evaluation at the new midpoint suffices because the old midpoint's
                // value moves into lowerValue.
                value = rightValue = objective.functorMethod(rightPoint);
            }
            else
            {
                upper = position;
                position = leftPoint;
                upperValue = value;
                value = leftValue = objective.functorMethod(leftPoint);
            }
        }
        while (!(Math.Max(Math.Abs(value - lowerValue), Math.Abs(value - upperValue)) <= valueTolerance) && (!(position - lower <= positionTolerance) || !(upper - position <= positionTolerance)));
        if ((mode == ResourceStrings.GetString(1920780402) && lowerValue > value && lowerValue > upperValue) || (mode == ResourceStrings.GetString(1920780410) && lowerValue < value && lowerValue < upperValue))
        {
            if ((mode == ResourceStrings.GetString(1920780402) && value > upperValue) || (mode == ResourceStrings.GetString(1920780410) && value < upperValue))
            {
                upper = position;
            }
            position = lower;
            value = lowerValue;
        }
        if ((mode == ResourceStrings.GetString(1920780402) && upperValue > value && upperValue > lowerValue) || (mode == ResourceStrings.GetString(1920780410) && upperValue < value && upperValue < lowerValue))
        {
            if ((mode == ResourceStrings.GetString(1920780402) && value > lowerValue) || (mode == ResourceStrings.GetString(1920780410) && value < lowerValue))
            {
                lower = position;
            }
            position = upper;
            value = upperValue;
        }
    }

    /// <summary>
    /// Public entry that forwards through a dynamic call site to a static member of this class
    /// named by a resource string, passing the smaller-wins mode string and both tolerances. The
    /// objective is bound by its runtime type, so the overload reached depends on what the
    /// objective is.
    /// </summary>
    public static void dichotomic_min(ref double lower, ref double position, ref double upper, object objective, double valueTolerance, double positionTolerance, ref double value)
    {
        if (DichotomicStepSites.DichotomicStepInvokeSite == null)
        {
            DichotomicStepSites.DichotomicStepInvokeSite = CallSite<SiteDelegateWithBounds<CallSite, Type, double, double, double, object, string, double, double, double>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, ResourceStrings.GetString(1920780250), null, typeof(MinimumSearch), new CSharpArgumentInfo[9]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsRef, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsRef, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsRef, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsRef, null)
				}));
        }
        DichotomicStepSites.DichotomicStepInvokeSite.Target(DichotomicStepSites.DichotomicStepInvokeSite, typeof(MinimumSearch), ref lower, ref position, ref upper, objective, ResourceStrings.GetString(1920780410), valueTolerance, positionTolerance, ref value);
    }

    /// <summary>
    /// Holder for the StepForward site. Every holder field starts null, is set by the first call
    /// that needs it, and is then reused.
    /// </summary>
    private static class ForwardStepSites
    {
        public static CallSite<SiteDelegate<CallSite, Type, double, double, double, object, string, uint, double>> ForwardStepSite;
    }

    /// <summary>
    /// Sites for the object equal_step_min, one pair for the start point and one for the loop. Each
    /// member-call site is paired with a site that converts its object result to double.
    /// </summary>
    private static class EqualStepSites
    {
        public static CallSite<Func<CallSite, object, double, object>> ValueSite;

        public static CallSite<Func<CallSite, object, double>> ValueConvertSite;

        public static CallSite<Func<CallSite, object, double, object>> StepValueSite;

        public static CallSite<Func<CallSite, object, double>> StepConvertSite;
    }

    /// <summary>
    /// Site for the smaller-wins forwarding overload of equal_step_min. It is kept apart from
    /// ForwardStepSites because it binds a different member name.
    /// </summary>
    private static class ForwardStepSiteCache
    {
        public static CallSite<SiteDelegate<CallSite, Type, double, double, double, object, string, uint, double>> ForwardStepInvokeSite;
    }

    /// <summary>
    /// One evaluation and conversion pair for each place the object dichotomic_min evaluates the
    /// objective: both ends, the midpoint, the two quarter points, and the single probes used when
    /// stepping right or left.
    /// </summary>
    private static class DichotomicSites
    {
        public static CallSite<Func<CallSite, object, double, object>> StartValueSite;

        public static CallSite<Func<CallSite, object, double>> StartConvertSite;

        public static CallSite<Func<CallSite, object, double, object>> UpperValueSite;

        public static CallSite<Func<CallSite, object, double>> UpperConvertSite;

        public static CallSite<Func<CallSite, object, double, object>> MidValueSite;

        public static CallSite<Func<CallSite, object, double>> MidConvertSite;

        public static CallSite<Func<CallSite, object, double, object>> LeftValueSite;

        public static CallSite<Func<CallSite, object, double>> LeftConvertSite;

        public static CallSite<Func<CallSite, object, double, object>> RightValueSite;

        public static CallSite<Func<CallSite, object, double>> RightConvertSite;

        public static CallSite<Func<CallSite, object, double, object>> CompareValueSite;

        public static CallSite<Func<CallSite, object, double>> CompareConvertSite;

        public static CallSite<Func<CallSite, object, double, object>> ProbeValueSite;

        public static CallSite<Func<CallSite, object, double>> ProbeConvertSite;
    }

    /// <summary>
    /// Site for the public dichotomic_min forwarder. Its delegate type carries two tolerance
    /// doubles where the step forwarders carry a uint step count.
    /// </summary>
    private static class DichotomicStepSites
    {
        public static CallSite<SiteDelegateWithBounds<CallSite, Type, double, double, double, object, string, double, double, double>> DichotomicStepInvokeSite;
    }
}
