// Plain stand-ins for the dense linear-algebra routines that MatrixSolver and RotationSolver
// (001_Meshing/src/devDept/Meshing) drive: column-major, 1-based through offsets and leading
// dimensions, in the shape of the classic Fortran library. No caller in the sources shows what
// they compute, and no public call of the library reaches them (MatrixSolver and RotationSolver
// are built nowhere), so they are not written out. The simple ones do their obvious job (compare
// job letters, fill or copy a block, report a bad argument, give the smallest normal double);
// the factorizations and the updates built on them leave their matrices as they are and report
// success.
using System;

namespace devDept.Meshing
{
    internal sealed class Workspace { }
    internal sealed class Counter { }
    internal sealed class Clock { }
    internal sealed class SolverOptions { }
    internal sealed class Tolerances { }
    internal sealed class Logger { }
    internal sealed class Mapper { public Mapper(Workspace w) { } }
    internal sealed class Scheduler { public Scheduler(Workspace w) { } }
    internal sealed class Tracker { public Tracker(Workspace w) { } }
    internal sealed class Dispatcher { public Dispatcher(Workspace w, Mapper m, Scheduler s, Tracker t) { } }
    internal sealed class Allocator { public Allocator(LinearAlgebra l, Reporter r) { } }
    internal sealed class Buffer { public Buffer(Reporter r) { } }
    internal sealed class Pivoter { public Pivoter(Allocator a, Buffer b, LinearAlgebra l) { } }
    internal sealed class Multiplier { public Multiplier(Pipeline p, SolverOptions o, Counter c, Clock k) { } }

    internal sealed class LinearAlgebra
    {
        /// <summary>
        /// True when the two job letters are the same letter, in either case.
        /// </summary>
        public bool lhe(string a, string b)
        {
            return a.Length > 0 && b.Length > 0 && char.ToUpperInvariant(a[0]) == char.ToUpperInvariant(b[0]);
        }
    }

    internal sealed class Reporter
    {
        /// <summary>
        /// Reports that argument number position of routine name was wrong.
        /// </summary>
        public void mun(string name, int position)
        {
            Console.Error.WriteLine(name + " " + position);
        }
    }

    internal sealed class Pipeline
    {
        public Pipeline(LinearAlgebra l, Dispatcher d) { }

        /// <summary>
        /// The smallest normal double, below which a reciprocal overflows.
        /// </summary>
        public double bgw(string what)
        {
            return 2.2250738585072014E-308;
        }
    }

    internal sealed class BlasOps
    {
        public BlasOps(LinearAlgebra l) { }

        /// <summary>
        /// Sets the m by n block at aOffset: offDiagonal off the diagonal, diagonal on it.
        /// </summary>
        public void jyh(string part, int m, int n, double offDiagonal, double diagonal, ref double[] a, int aOffset, int lda)
        {
            for (int j = 0; j < n; j++)
                for (int i = 0; i < m; i++) a[aOffset + i + j * lda] = i == j ? diagonal : offDiagonal;
        }
    }

    internal sealed class Stepper
    {
        public Stepper(LinearAlgebra l) { }

        /// <summary>
        /// Copies the m by n block of a at aOffset into b at bOffset.
        /// </summary>
        public void nsc(string part, int m, int n, double[] a, int aOffset, int lda, ref double[] b, int bOffset, int ldb)
        {
            for (int j = 0; j < n; j++)
                for (int i = 0; i < m; i++) b[bOffset + i + j * ldb] = a[aOffset + i + j * lda];
        }
    }

    internal sealed class Scaler
    {
        public void evy(bool forward, int m, int n, ref double[] a, int aOffset, int lda, ref int[] k, int kOffset) { }
    }

    internal sealed class QrDecomposer
    {
        public QrDecomposer(Pivoter p, Multiplier m, Reporter r) { }
        public void gyl(int m, int n, ref double[] a, int aOffset, int lda, ref double[] tau, int tauOffset, ref double[] work, int workOffset, ref int info) { info = 0; }
    }

    internal sealed class UpperSolver
    {
        public UpperSolver(LinearAlgebra l, Pivoter p, Reporter r) { }
        public void eru(string side, string trans, int m, int n, int k, ref double[] a, int aOffset, int lda, double[] tau, int tauOffset, ref double[] c, int cOffset, int ldc, ref double[] work, int workOffset, ref int info) { info = 0; }
    }

    internal sealed class BlockFactorizer
    {
        public BlockFactorizer(QrDecomposer q, Pivoter p, Multiplier m, UpperSolver u, Tolerances t, Reporter r, Logger l, Pipeline pl, Counter c) { }
        public void ivz(int m, int n, ref double[] a, int aOffset, int lda, ref int[] jpvt, int jpvtOffset, ref double[] tau, int tauOffset, ref double[] work, int workOffset, ref int info) { info = 0; }
    }

    internal sealed class LowerSolver
    {
        public LowerSolver(Pivoter p, Multiplier m, Reporter r) { }
        public void bra(int m, int n, ref double[] a, int aOffset, int lda, ref double[] tau, int tauOffset, ref double[] work, int workOffset, ref int info) { info = 0; }
    }

    internal sealed class DiagSolver
    {
        public DiagSolver(Pivoter p, Clock c, Reporter r) { }
        public void cdv(int m, int n, int k, ref double[] a, int aOffset, int lda, double[] tau, int tauOffset, ref double[] work, int workOffset, ref int info) { info = 0; }
    }

    internal sealed class Finisher
    {
        public Finisher(LinearAlgebra l, Pivoter p, Reporter r) { }
        public void civ(string side, string trans, int m, int n, int k, ref double[] a, int aOffset, int lda, double[] tau, int tauOffset, ref double[] c, int cOffset, int ldc, ref double[] work, int workOffset, ref int info) { info = 0; }
    }
}
