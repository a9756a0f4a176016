/*
 * Computes scalar coefficients and 3×3 matrices from a three-component vector, with θ taken as the
 * square root of the value ArrayCopy.neg returns for that vector. ComputeExponential combines the
 * two base matrices SkewMatrix and SkewSquared, weighted by pairs of those coefficients, into
 * Rotation, JacobianLeft, JacobianRight and JacobianSecond. ComputeExponential is the only method
 * that fills every result. The constructors do one of three things: run it on a vector, copy
 * another instance through CopyFrom, or zero the scalars. All results live in instance fields, so
 * each call overwrites the previous results in place.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using devDept.Meshing;
using Microsoft.CSharp.RuntimeBinder;

#pragma warning disable 1591

internal sealed class ExponentialMap<T0> where T0 : new()
{
    /// <summary>
    /// sin(θ)/θ, which tends to 1 as θ goes to 0; it weights SkewMatrix in ScaledSkew.
    /// </summary>
    public double SineOverAngle;
    /// <summary>
    /// (1 − cos θ)/θ², which tends to 1/2; it weights SkewSquared in ScaledSkew and SkewMatrix in
    /// JacobianLeft.
    /// </summary>
    public double HalfAngleTerm;
    /// <summary>
    /// ComplementTerm minus HalfAngleTerm, which tends to −1/3; it only feeds QuarticTerm and
    /// weights no matrix directly.
    /// </summary>
    public double DifferenceTerm;
    /// <summary>
    /// (SineOverAngle − 2·HalfAngleTerm)/θ², which tends to −1/12; it weights SkewMatrix in
    /// JacobianRight.
    /// </summary>
    public double CubicTerm;
    /// <summary>
    /// (DifferenceTerm − 4·CubicTerm)/θ², which tends to 1/90; it weights SkewMatrix in
    /// JacobianSecond.
    /// </summary>
    public double QuarticTerm;
    /// <summary>
    /// (1 − SineOverAngle)/θ², which tends to 1/6; it weights SkewSquared in JacobianLeft.
    /// </summary>
    public double ComplementTerm;
    /// <summary>
    /// (HalfAngleTerm − 3·ComplementTerm)/θ², which tends to −1/60; it weights SkewSquared in
    /// JacobianRight.
    /// </summary>
    public double LinearTerm;
    /// <summary>
    /// (CubicTerm − 5·LinearTerm)/θ², which tends to 1/630; it weights SkewSquared in
    /// JacobianSecond.
    /// </summary>
    public double SexticTerm;
    private matrix_fixed<double> scratch = new matrix_fixed<double>(3u, 3u);
    /// <summary>
    /// Holds a copy of the last input vector; SkewMatrix is built from it, and CopyFrom carries it
    /// over.
    /// </summary>
    public vector_fixed<double> RotationVector = new vector_fixed<double>(3u);

    /// <summary>
    /// Built by copy_scale and axpy from SineOverAngle with SkewMatrix and HalfAngleTerm with
    /// SkewSquared; Rotation starts as a copy of it.
    /// </summary>
    public matrix_fixed<double> ScaledSkew = new matrix_fixed<double>(3u, 3u);

    /// <summary>
    /// Starts as a copy of ScaledSkew; its three diagonal entries then go through the add-1.0
    /// dynamic step.
    /// </summary>
    public matrix_fixed<double> Rotation = new matrix_fixed<double>(3u, 3u);

    /// <summary>
    /// Built from HalfAngleTerm with SkewMatrix and ComplementTerm with SkewSquared, then its
    /// diagonal goes through the same add-1.0 step as Rotation.
    /// </summary>
    public matrix_fixed<double> JacobianLeft = new matrix_fixed<double>(3u, 3u);

    /// <summary>
    /// Built from CubicTerm with SkewMatrix and LinearTerm with SkewSquared; its diagonal gets no
    /// extra step.
    /// </summary>
    public matrix_fixed<double> JacobianRight = new matrix_fixed<double>(3u, 3u);

    /// <summary>
    /// Built from QuarticTerm with SkewMatrix and SexticTerm with SkewSquared; its diagonal gets no
    /// extra step.
    /// </summary>
    public matrix_fixed<double> JacobianSecond = new matrix_fixed<double>(3u, 3u);

    public matrix_fixed<double> SkewMatrix = new matrix_fixed<double>(3u, 3u);

    public matrix_fixed<double> SkewSquared = new matrix_fixed<double>(3u, 3u);

    /// <summary>
    /// Holds dynamic call sites created on first use. As a nested static class of a generic type,
    /// it gives each closed ExponentialMap&lt;T0&gt; its own set. Each Add site adds a double to an
    /// object-typed matrix entry. Each Store site invokes a member, named by a resource string, on
    /// a matrix with two int indices and that sum.
    /// </summary>
    private static class CallSiteCache
    {
        public static CallSite<Func<CallSite, object, double, object>> AddFirst;

        public static CallSite<Action<CallSite, matrix_fixed<double>, int, int, object>> StoreFirst;

        public static CallSite<Func<CallSite, object, double, object>> AddSecond;

        public static CallSite<Action<CallSite, matrix_fixed<double>, int, int, object>> StoreSecond;

        public static CallSite<Func<CallSite, object, double, object>> AddThird;

        public static CallSite<Action<CallSite, matrix_fixed<double>, int, int, object>> StoreThird;

        public static CallSite<Func<CallSite, object, double, object>> AddFourth;

        public static CallSite<Action<CallSite, matrix_fixed<double>, int, int, object>> StoreFourth;

        public static CallSite<Func<CallSite, object, double, object>> AddFifth;

        public static CallSite<Action<CallSite, matrix_fixed<double>, int, int, object>> StoreFifth;

        public static CallSite<Func<CallSite, object, double, object>> AddSixth;

        public static CallSite<Action<CallSite, matrix_fixed<double>, int, int, object>> StoreSixth;
    }

    /// <summary>
    /// Zeroes only the eight scalars; the vector and matrices keep whatever their field
    /// initializers produced.
    /// </summary>
    public ExponentialMap()
    {
        SineOverAngle = 0.0;
        HalfAngleTerm = 0.0;
        DifferenceTerm = 0.0;
        CubicTerm = 0.0;
        QuarticTerm = 0.0;
        ComplementTerm = 0.0;
        LinearTerm = 0.0;
        SexticTerm = 0.0;
    }

    /// <summary>
    /// Field initializers run before this body, so ComputeExponential writes into freshly allocated
    /// matrices.
    /// </summary>
    public ExponentialMap(vector_fixed<T0> a)
    {
        ComputeExponential(a);
    }

    /// <summary>
    /// Delegates to CopyFrom, so the new instance takes every scalar and matrix value of the
    /// source.
    /// </summary>
    public ExponentialMap(ExponentialMap<T0> a)
    {
        CopyFrom(a);
    }

    /// <summary>
    /// Fills the coefficients first, because every matrix below is weighted by them. It then builds
    /// the two base matrices, then the four result matrices.
    /// </summary>
    public void ComputeExponential(vector_fixed<T0> a)
    {
        // num is used as θ²: its square root is the angle tested below, and the small-angle series
        // are polynomials in it.
        double num = ArrayCopy.neg(a);
        double num3;
        double num2 = System.Math.Sqrt(num);
        DynamicCallSiteCaches.copy(a, RotationVector);
        // Above 0.1 the closed forms are used. For θ = 1: SineOverAngle ≈ 0.8415, HalfAngleTerm ≈
        // 0.4597, ComplementTerm ≈ 0.1585, DifferenceTerm ≈ −0.3012. At θ = 0.1 exactly, num =
        // 0.01 takes the series branch.
        if (num2 > 0.1)
        {
            // Each later term divides a difference of earlier terms by θ² again. For small θ these
            // differences cancel badly, and at θ = 0 num4 would be infinite, which is why the
            // other branch exists.
            double num4 = 1.0 / num2;
            num3 = num4 * num4;
            double num5 = System.Math.Sin(num2);
            SineOverAngle = num5 * num4;
            HalfAngleTerm = (1.0 - System.Math.Cos(num2)) * num3;
            ComplementTerm = (1.0 - SineOverAngle) * num3;
            DifferenceTerm = ComplementTerm - HalfAngleTerm;
            // The recurrences depend on order: each one reads terms set on earlier lines, so they
            // must stay in this sequence.
            CubicTerm = (SineOverAngle - 2.0 * HalfAngleTerm) * num3;
            LinearTerm = (HalfAngleTerm - 3.0 * ComplementTerm) * num3;
            QuarticTerm = (DifferenceTerm - 4.0 * CubicTerm) * num3;
            SexticTerm = (CubicTerm - 5.0 * LinearTerm) * num3;
        }
        else
        {
            // Uses truncated Taylor series in θ² evaluated in Horner form. At num = 0 they give
            // the limits 1, 1/2, −1/3, 1/6, −1/12, −1/60, 1/90 and 1/630, so a zero vector yields
            // finite coefficients.
            SineOverAngle = 1.0 + num * (-1.0 / 6.0 + num * (1.0 / 120.0 + num * (-1.0 / 5040.0 + num * (1.0 / 362880.0 + num * (-1.0 / 39916800.0)))));
            HalfAngleTerm = 0.5 + num * (-1.0 / 24.0 + num * (1.0 / 720.0 + num * (-1.0 / 40320.0 + num * 2.755731922398589e-07)));
            DifferenceTerm = -1.0 / 3.0 + num * (1.0 / 30.0 + num * (-1.0 / 840.0 + num * (1.0 / 45360.0 + num * -2.505210838544172E-07)));
            ComplementTerm = 1.0 / 6.0 + num * (-1.0 / 120.0 + num * (1.0 / 5040.0 + num * (-1.0 / 362880.0 + num * 2.505210838544172E-08)));
            CubicTerm = -1.0 / 12.0 + num * (1.0 / 180.0 + num * (-1.0 / 6720.0 + num * (1.0 / 453600.0 + num * -2.08767569878681E-08)));
            LinearTerm = -1.0 / 60.0 + num * (1.0 / 1260.0 + num * (-1.0 / 60480.0 + num * 2.0041686708353376E-07));
            QuarticTerm = 1.0 / 90.0 + num * (-1.0 / 1680.0 + num * (1.0 / 75600.0 + num * -1.670140559029448E-07));
            SexticTerm = 1.0 / 630.0 + num * (-1.0 / 15120.0 + num * (1.0 / 831600.0 + num * -1.2847235069457292E-08));
        }
        // Resets both base matrices on every call, because the same instances are reused across
        // calls.
        SkewMatrix.CopyFrom(0.0);
        SkewSquared.CopyFrom(0.0);
        zz.hts(RotationVector, SkewMatrix);
        up.mult(SkewMatrix, SkewMatrix, SkewSquared, 0u, 1);
        DynamicCallSiteCaches.copy_scale(SineOverAngle, SkewMatrix, ScaledSkew);
        DynamicCallSiteCaches.axpy(HalfAngleTerm, 0u, SkewSquared, 0u, ScaledSkew);
        DynamicCallSiteCaches.copy(ScaledSkew, Rotation);
        // Reads entry (0,0) as object, adds 1.0 through the Add site, and passes the sum with
        // indices 0,0 to the Store site. The same three steps follow for (1,1) and (2,2).
        object obj = Rotation.functorMethod(0u, 0u);
        // Creates each site only while its static field is still null; later calls reuse the bound
        // site.
        if (CallSiteCache.StoreFirst == null)
        {
            CallSiteCache.StoreFirst = CallSite<Action<CallSite, matrix_fixed<double>, int, int, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, ResourceStrings.GetString(1920776242), null, typeof(ExponentialMap<T0>), new CSharpArgumentInfo[4]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            }));
        }

        if (CallSiteCache.AddFirst == null)
        {
            CallSiteCache.AddFirst = CallSite<Func<CallSite, object, double, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Add, typeof(ExponentialMap<T0>), new CSharpArgumentInfo[2]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
            }));
        }

        CallSiteCache.StoreFirst.Target(CallSiteCache.StoreFirst, Rotation, 0, 0, CallSiteCache.AddFirst.Target(CallSiteCache.AddFirst, obj, 1.0));
        object obj2 = Rotation.functorMethod(1u, 1u);
        if (CallSiteCache.StoreSecond == null)
        {
            CallSiteCache.StoreSecond = CallSite<Action<CallSite, matrix_fixed<double>, int, int, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, ResourceStrings.GetString(1920776255), null, typeof(ExponentialMap<T0>), new CSharpArgumentInfo[4]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            }));
        }

        if (CallSiteCache.AddSecond == null)
        {
            CallSiteCache.AddSecond = CallSite<Func<CallSite, object, double, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Add, typeof(ExponentialMap<T0>), new CSharpArgumentInfo[2]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
            }));
        }

        CallSiteCache.StoreSecond.Target(CallSiteCache.StoreSecond, Rotation, 1, 1, CallSiteCache.AddSecond.Target(CallSiteCache.AddSecond, obj2, 1.0));
        object obj3 = Rotation.functorMethod(2u, 2u);
        if (CallSiteCache.StoreThird == null)
        {
            CallSiteCache.StoreThird = CallSite<Action<CallSite, matrix_fixed<double>, int, int, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, ResourceStrings.GetString(1920776260), null, typeof(ExponentialMap<T0>), new CSharpArgumentInfo[4]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            }));
        }

        if (CallSiteCache.AddThird == null)
        {
            CallSiteCache.AddThird = CallSite<Func<CallSite, object, double, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Add, typeof(ExponentialMap<T0>), new CSharpArgumentInfo[2]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
            }));
        }

        CallSiteCache.StoreThird.Target(CallSiteCache.StoreThird, Rotation, 2, 2, CallSiteCache.AddThird.Target(CallSiteCache.AddThird, obj3, 1.0));
        // Repeats the Rotation pattern for JacobianLeft, weighting SkewMatrix by HalfAngleTerm and
        // SkewSquared by ComplementTerm. Its three diagonal entries then pass through the add-1.0
        // step.
        DynamicCallSiteCaches.copy_scale(HalfAngleTerm, SkewMatrix, JacobianLeft);
        DynamicCallSiteCaches.axpy(ComplementTerm, 0u, SkewSquared, 0u, JacobianLeft);
        object obj4 = JacobianLeft.functorMethod(0u, 0u);
        if (CallSiteCache.StoreFourth == null)
        {
            CallSiteCache.StoreFourth = CallSite<Action<CallSite, matrix_fixed<double>, int, int, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, ResourceStrings.GetString(1920776273), null, typeof(ExponentialMap<T0>), new CSharpArgumentInfo[4]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            }));
        }

        if (CallSiteCache.AddFourth == null)
        {
            CallSiteCache.AddFourth = CallSite<Func<CallSite, object, double, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Add, typeof(ExponentialMap<T0>), new CSharpArgumentInfo[2]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
            }));
        }

        CallSiteCache.StoreFourth.Target(CallSiteCache.StoreFourth, JacobianLeft, 0, 0, CallSiteCache.AddFourth.Target(CallSiteCache.AddFourth, obj4, 1.0));
        object obj5 = JacobianLeft.functorMethod(1u, 1u);
        if (CallSiteCache.StoreFifth == null)
        {
            CallSiteCache.StoreFifth = CallSite<Action<CallSite, matrix_fixed<double>, int, int, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, ResourceStrings.GetString(1920776286), null, typeof(ExponentialMap<T0>), new CSharpArgumentInfo[4]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            }));
        }

        if (CallSiteCache.AddFifth == null)
        {
            CallSiteCache.AddFifth = CallSite<Func<CallSite, object, double, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Add, typeof(ExponentialMap<T0>), new CSharpArgumentInfo[2]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
            }));
        }

        CallSiteCache.StoreFifth.Target(CallSiteCache.StoreFifth, JacobianLeft, 1, 1, CallSiteCache.AddFifth.Target(CallSiteCache.AddFifth, obj5, 1.0));
        object obj6 = JacobianLeft.functorMethod(2u, 2u);
        if (CallSiteCache.StoreSixth == null)
        {
            CallSiteCache.StoreSixth = CallSite<Action<CallSite, matrix_fixed<double>, int, int, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, ResourceStrings.GetString(1920776299), null, typeof(ExponentialMap<T0>), new CSharpArgumentInfo[4]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            }));
        }

        if (CallSiteCache.AddSixth == null)
        {
            CallSiteCache.AddSixth = CallSite<Func<CallSite, object, double, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Add, typeof(ExponentialMap<T0>), new CSharpArgumentInfo[2]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
            }));
        }

        CallSiteCache.StoreSixth.Target(CallSiteCache.StoreSixth, JacobianLeft, 2, 2, CallSiteCache.AddSixth.Target(CallSiteCache.AddSixth, obj6, 1.0));
        // JacobianRight and JacobianSecond take only weighted SkewMatrix and SkewSquared, with no
        // diagonal step.
        DynamicCallSiteCaches.copy_scale(CubicTerm, SkewMatrix, JacobianRight);
        DynamicCallSiteCaches.axpy(LinearTerm, 0u, SkewSquared, 0u, JacobianRight);
        DynamicCallSiteCaches.copy_scale(QuarticTerm, SkewMatrix, JacobianSecond);
        DynamicCallSiteCaches.axpy(SexticTerm, 0u, SkewSquared, 0u, JacobianSecond);
    }

    /// <summary>
    /// Copies the eight scalars, the vector and seven matrices from a into this instance.
    /// </summary>
    public ExponentialMap<T0> CopyFrom(ExponentialMap<T0> a)
    {
        SineOverAngle = a.SineOverAngle;
        HalfAngleTerm = a.HalfAngleTerm;
        DifferenceTerm = a.DifferenceTerm;
        ComplementTerm = a.ComplementTerm;
        CubicTerm = a.CubicTerm;
        LinearTerm = a.LinearTerm;
        QuarticTerm = a.QuarticTerm;
        SexticTerm = a.SexticTerm;
        DynamicCallSiteCaches.copy(a.RotationVector, RotationVector);
        DynamicCallSiteCaches.copy(a.ScaledSkew, ScaledSkew);
        DynamicCallSiteCaches.copy(a.Rotation, Rotation);
        DynamicCallSiteCaches.copy(a.JacobianLeft, JacobianLeft);
        DynamicCallSiteCaches.copy(a.JacobianRight, JacobianRight);
        DynamicCallSiteCaches.copy(a.JacobianSecond, JacobianSecond);
        DynamicCallSiteCaches.copy(a.SkewMatrix, SkewMatrix);
        DynamicCallSiteCaches.copy(a.SkewSquared, SkewSquared);
        // Returns this so the copy can be chained.
        return this;
    }
}
