/*
 * Reduces two column-major matrices in place: A, which is rowsA by columns, and B, which is rowsB
 * by columns. The reduction is guided by rank counts taken against tolerances, and it can also
 * build U, V and Q. Solve first checks its arguments; on the first bad one it reports that
 * argument's position through reporter.mun and returns. It then works on B, counting l diagonal
 * entries above tolB, and after that on the first columns - l columns of A, counting k entries
 * above tolA. Between these steps it clears entries to leave a block shape. The collaborators are
 * either passed in or wired into a default graph by the parameterless constructor.
 */
namespace devDept.Meshing
{
    internal sealed class MatrixSolver
    {
        private devDept.Meshing.LinearAlgebra linearAlgebra;
        private devDept.Meshing.BlockFactorizer blockFactorizer;
        private devDept.Meshing.QrDecomposer qrDecomposer;
        private devDept.Meshing.LowerSolver lowerSolver;
        private devDept.Meshing.Stepper stepper;
        private devDept.Meshing.Scaler scaler;
        private devDept.Meshing.BlasOps blasOps;
        private devDept.Meshing.DiagSolver diagSolver;
        private devDept.Meshing.UpperSolver upperSolver;
        private devDept.Meshing.Finisher finisher;
        private devDept.Meshing.Reporter reporter;

        public MatrixSolver(devDept.Meshing.LinearAlgebra linearAlgebra, devDept.Meshing.BlockFactorizer blockFactorizer, devDept.Meshing.QrDecomposer qrDecomposer, devDept.Meshing.LowerSolver lowerSolver, devDept.Meshing.Stepper stepper, devDept.Meshing.Scaler scaler, devDept.Meshing.BlasOps blasOps, devDept.Meshing.DiagSolver diagSolver, devDept.Meshing.UpperSolver upperSolver, devDept.Meshing.Finisher finisher, devDept.Meshing.Reporter reporter) : base()
        {
            this.linearAlgebra = linearAlgebra;
            this.blockFactorizer = blockFactorizer;
            this.qrDecomposer = qrDecomposer;
            this.lowerSolver = lowerSolver;
            this.stepper = stepper;
            this.scaler = scaler;
            this.blasOps = blasOps;
            this.diagSolver = diagSolver;
            this.upperSolver = upperSolver;
            this.finisher = finisher;
            this.reporter = reporter;
        }

        /// <summary>
        /// Builds the default graph. One Reporter, one Pivoter and one Multiplier are shared by
        /// every component that takes them, and a single Workspace backs the mapper, scheduler,
        /// tracker and dispatcher that feed the Pipeline. Only the eleven components held in fields
        /// are kept by this class.
        /// </summary>
        public MatrixSolver() : base()
        {
            devDept.Meshing.Reporter reporter;
            var linearAlgebra = new devDept.Meshing.LinearAlgebra();
            reporter = new devDept.Meshing.Reporter();
            var workspace = new devDept.Meshing.Workspace();
            devDept.Meshing.Pivoter pivoter;
            devDept.Meshing.Multiplier multiplier;
            devDept.Meshing.Counter counter;
            devDept.Meshing.Clock clock;
            devDept.Meshing.Pipeline pipeline;
            devDept.Meshing.QrDecomposer qrDecomposer;
            devDept.Meshing.UpperSolver upperSolver;
            var options = new devDept.Meshing.SolverOptions();
            counter = new devDept.Meshing.Counter();
            clock = new devDept.Meshing.Clock();
            var tolerances = new devDept.Meshing.Tolerances();
            var logger = new devDept.Meshing.Logger();
            var scaler = new devDept.Meshing.Scaler();
            var allocator = new devDept.Meshing.Allocator(linearAlgebra, reporter);
            var buffer = new devDept.Meshing.Buffer(reporter);
            pivoter = new devDept.Meshing.Pivoter(allocator, buffer, linearAlgebra);
            var mapper = new devDept.Meshing.Mapper(workspace);
            var scheduler = new devDept.Meshing.Scheduler(workspace);
            var tracker = new devDept.Meshing.Tracker(workspace);
            var dispatcher = new devDept.Meshing.Dispatcher(workspace, mapper, scheduler, tracker);
            pipeline = new devDept.Meshing.Pipeline(linearAlgebra, dispatcher);
            multiplier = new devDept.Meshing.Multiplier(pipeline, options, counter, clock);
            qrDecomposer = new devDept.Meshing.QrDecomposer(pivoter, multiplier, reporter);
            upperSolver = new devDept.Meshing.UpperSolver(linearAlgebra, pivoter, reporter);
            var blockFactorizer = new devDept.Meshing.BlockFactorizer(qrDecomposer, pivoter, multiplier, upperSolver, tolerances, reporter, logger, pipeline, counter);
            var lowerSolver = new devDept.Meshing.LowerSolver(pivoter, multiplier, reporter);
            var stepper = new devDept.Meshing.Stepper(linearAlgebra);
            var blasOps = new devDept.Meshing.BlasOps(linearAlgebra);
            var diagSolver = new devDept.Meshing.DiagSolver(pivoter, clock, reporter);
            var finisher = new devDept.Meshing.Finisher(linearAlgebra, pivoter, reporter);
            this.linearAlgebra = linearAlgebra;
            this.blockFactorizer = blockFactorizer;
            this.qrDecomposer = qrDecomposer;
            this.lowerSolver = lowerSolver;
            this.stepper = stepper;
            this.scaler = scaler;
            this.blasOps = blasOps;
            this.diagSolver = diagSolver;
            this.upperSolver = upperSolver;
            this.finisher = finisher;
            this.reporter = reporter;
        }

        public void Solve(string jobU, string jobV, string jobQ, int rowsA, int rowsB, int columns, ref double[] a, int aOffset, int lda, ref double[] b, int bOffset, int ldb, double tolA, double tolB, ref int k, ref int l, ref double[] u, int uOffset, int ldu, ref double[] v, int vOffset, int ldv, ref double[] q, int qOffset, int ldq, ref int[] iwork, int iworkOffset, ref double[] tau, int tauOffset, ref double[] work, int workOffset, ref int info)
        {
            var row = 0;
            var column = 0;
            var aShift = 0;
            var wantQ = false;
            var aColumn = 0;
            var wantU = false;
            var bShift = 0;
            var forward = false;
            wantQ = false;
            wantU = false;
            var wantV = false;
            row = 0;
            column = 0;
            var bColumn = 0;
            aColumn = 0;
            // Element (i, j), counted from 1, of each matrix is at index i + j*ld + shift. For
            // example, aShift = aOffset - 1 - lda puts A(1,1) at aOffset, A(2,1) at aOffset + 1
            // and A(1,2) at aOffset + lda.
            aShift = -1 - lda + aOffset;
            bShift = -1 - ldb + bOffset;
            var uShift = -1 - ldu + uOffset;
            var iworkShift = 0;
            var vShift = -1 - ldv + vOffset;
            iworkShift = -1 + iworkOffset;
            // Only the first character of each job string is compared, so each string must be
            // non-empty.
            jobU = jobU.Substring(0, 1);
            jobV = jobV.Substring(0, 1);
            jobQ = jobQ.Substring(0, 1);
            wantU = linearAlgebra.lhe(jobU, ResourceStrings.GetString(1920765831));
            wantV = linearAlgebra.lhe(jobV, ResourceStrings.GetString(1920765924));
            wantQ = linearAlgebra.lhe(jobQ, ResourceStrings.GetString(1920765225));
            forward = true;
            info = 0;
            // Each job flag must match either its own request flag or the shared alternative flag,
            // and the first failing check sets info. The codes are minus the argument's position
            // when the offset arguments are not counted: a is 7th, so a bad lda gives -8, ldb -10,
            // ldu -16, ldv -18 and ldq -20.
            if (!wantU && !linearAlgebra.lhe(jobU, ResourceStrings.GetString(1920765847)))
            {
                info = -1;
            }
            else if (!wantV && !linearAlgebra.lhe(jobV, ResourceStrings.GetString(1920765847)))
            {
                info = -2;
            }
            else if (!wantQ && !linearAlgebra.lhe(jobQ, ResourceStrings.GetString(1920765847)))
            {
                info = -3;
            }
            else if (rowsA < 0)
            {
                info = -4;
            }
            else if (rowsB < 0)
            {
                info = -5;
            }
            else if (columns < 0)
            {
                info = -6;
            }
            else if (lda < System.Math.Max(1, rowsA))
            {
                info = -8;
            }
            else if (ldb < System.Math.Max(1, rowsB))
            {
                info = -10;
            }
            else if (ldu < 1 || wantU && ldu < rowsA)
            {
                info = -16;
            }
            else if (ldv < 1 || wantV && ldv < rowsB)
            {
                info = -18;
            }
            else if (ldq < 1 || wantQ && ldq < columns)
            {
                info = -20;
            }

            if (info != 0)
            {
                // reporter.mun receives the positive position, and no output, including k and l,
                // is written before returning.
                reporter.mun(ResourceStrings.GetString(1920764913), -info);
                return;
            }

            // iwork needs at least columns entries from iworkOffset; they are zeroed before
            // blockFactorizer.ivz receives the array by reference for B.
            row = 1;
            for (; row <= columns; row++)
            {
                iwork[row + iworkShift] = 0;
            }

            blockFactorizer.ivz(rowsB, columns, ref b, bOffset, ldb, ref iwork, iworkOffset, ref tau, tauOffset, ref work, workOffset, ref info);
            // scaler.evy acts on A with the iwork array that ivz has just received by reference
            // for B, so these two calls must stay in this order.
            scaler.evy(forward, rowsA, columns, ref a, aOffset, lda, ref iwork, iworkOffset);
            // l counts diagonal entries B(i,i), for i up to min(rowsB, columns), whose magnitude
            // exceeds tolB, wherever they fall. For example, a diagonal of 5, 0.001, 2 with tolB
            // 0.01 gives l = 2.
            l = 0;
            row = 1;
            for (; row <= System.Math.Min(rowsB, columns); row++)
            {
                if (System.Math.Abs(b[row + row * ldb + bShift]) > tolB)
                {
                    l = l + 1;
                }
            }

            if (wantV)
            {
                blasOps.jyh(ResourceStrings.GetString(1920765426), rowsB, rowsB, 0d, 0d, ref v, vOffset, ldv);
                if (rowsB > 1)
                {
                    // V is filled here, before the clearing loop below, because stepper.nsc copies
                    // B from B(2,1) (offset 2 + ldb + bShift) onward, which is the region that
                    // loop clears.
                    stepper.nsc(ResourceStrings.GetString(1920765586), rowsB - 1, columns, b, 2 + ldb + bShift, ldb, ref v, 2 + ldv + vShift, ldv);
                }

                diagSolver.cdv(rowsB, rowsB, System.Math.Min(rowsB, columns), ref v, vOffset, ldv, tau, tauOffset, ref work, workOffset, ref info);
            }

            // Clears the entries below the diagonal of B's leading l by l block. For l = 3 these
            // are B(2,1), B(3,1) and B(3,2).
            column = 1;
            for (; column <= l - 1; column++)
            {
                bColumn = column * ldb + bShift;
                row = column + 1;
                for (; row <= l; row++)
                {
                    b[row + bColumn] = 0d;
                }
            }

            if (rowsB > l)
            {
                // Offset l + 1 + ldb + bShift addresses B(l+1, 1), so the rows below l across all
                // columns go to blasOps.jyh.
                blasOps.jyh(ResourceStrings.GetString(1920765426), rowsB - l, columns, 0d, 0d, ref b, l + 1 + ldb + bShift, ldb);
            }

            if (wantQ)
            {
                blasOps.jyh(ResourceStrings.GetString(1920765426), columns, columns, 0d, 1d, ref q, qOffset, ldq);
                scaler.evy(forward, columns, columns, ref q, qOffset, ldq, ref iwork, iworkOffset);
            }

            // Runs only when columns differs from l and rowsB is at least l. The top l rows of B
            // go to lowerSolver.bra, and finisher.civ then applies the result to A and, if
            // requested, to Q.
            if (rowsB >= l && columns != l)
            {
                lowerSolver.bra(l, columns, ref b, bOffset, ldb, ref tau, tauOffset, ref work, workOffset, ref info);
                finisher.civ(ResourceStrings.GetString(1920765460), ResourceStrings.GetString(1920765667), rowsA, columns, l, ref b, bOffset, ldb, tau, tauOffset, ref a, aOffset, lda, ref work, workOffset, ref info);
                if (wantQ)
                {
                    finisher.civ(ResourceStrings.GetString(1920765460), ResourceStrings.GetString(1920765667), columns, columns, l, ref b, bOffset, ldb, tau, tauOffset, ref q, qOffset, ldq, ref work, workOffset, ref info);
                }

                blasOps.jyh(ResourceStrings.GetString(1920765426), l, columns - l, 0d, 0d, ref b, bOffset, ldb);
                column = columns - l + 1;
                // Clears entries below the diagonal of the trailing l columns within the top l
                // rows. With columns 5 and l 2 only B(2,4) is cleared, since the range for column
                // 5 starts at row 3, below l.
                for (; column <= columns; column++)
                {
                    bColumn = column * ldb + bShift;
                    row = column - columns + l + 1;
                    for (; row <= l; row++)
                    {
                        b[row + bColumn] = 0d;
                    }
                }
            }

            // A is factored over its first columns - l columns only, so only that many iwork
            // entries are reset.
            row = 1;
            for (; row <= columns - l; row++)
            {
                iwork[row + iworkShift] = 0;
            }

            blockFactorizer.ivz(rowsA, columns - l, ref a, aOffset, lda, ref iwork, iworkOffset, ref tau, tauOffset, ref work, workOffset, ref info);
            // k counts the diagonal entries of A among the first min(rowsA, columns - l) whose
            // magnitude exceeds tolA, in the same way as l.
            k = 0;
            row = 1;
            for (; row <= System.Math.Min(rowsA, columns - l); row++)
            {
                if (System.Math.Abs(a[row + row * lda + aShift]) > tolA)
                {
                    k = k + 1;
                }
            }

            // The target offset 1 + (columns - l + 1)*lda + aShift addresses A(1, columns - l +
            // 1), the first of A's trailing l columns.
            upperSolver.eru(ResourceStrings.GetString(1920765573), ResourceStrings.GetString(1920765667), rowsA, l, System.Math.Min(rowsA, columns - l), ref a, aOffset, lda, tau, tauOffset, ref a, 1 + (columns - l + 1) * lda + aShift, lda, ref work, workOffset, ref info);
            if (wantU)
            {
                blasOps.jyh(ResourceStrings.GetString(1920765426), rowsA, rowsA, 0d, 0d, ref u, uOffset, ldu);
                if (rowsA > 1)
                {
                    // As with V, U is copied from A starting at A(2,1) before that region of A's
                    // leading k columns is cleared below.
                    stepper.nsc(ResourceStrings.GetString(1920765586), rowsA - 1, columns - l, a, 2 + lda + aShift, lda, ref u, 2 + ldu + uShift, ldu);
                }

                diagSolver.cdv(rowsA, rowsA, System.Math.Min(rowsA, columns - l), ref u, uOffset, ldu, tau, tauOffset, ref work, workOffset, ref info);
            }

            if (wantQ)
            {
                scaler.evy(forward, columns, columns - l, ref q, qOffset, ldq, ref iwork, iworkOffset);
            }

            column = 1;
            for (; column <= k - 1; column++)
            {
                aColumn = column * lda + aShift;
                row = column + 1;
                for (; row <= k; row++)
                {
                    a[row + aColumn] = 0d;
                }
            }

            if (rowsA > k)
            {
                // Offset k + 1 + lda + aShift addresses A(k+1, 1), so rows below k of the first
                // columns - l columns go to blasOps.jyh.
                blasOps.jyh(ResourceStrings.GetString(1920765426), rowsA - k, columns - l, 0d, 0d, ref a, k + 1 + lda + aShift, lda);
            }

            if (columns - l > k)
            {
                lowerSolver.bra(k, columns - l, ref a, aOffset, lda, ref tau, tauOffset, ref work, workOffset, ref info);
                if (wantQ)
                {
                    finisher.civ(ResourceStrings.GetString(1920765460), ResourceStrings.GetString(1920765667), columns, columns - l, k, ref a, aOffset, lda, tau, tauOffset, ref q, qOffset, ldq, ref work, workOffset, ref info);
                }

                blasOps.jyh(ResourceStrings.GetString(1920765426), k, columns - l - k, 0d, 0d, ref a, aOffset, lda);
                // Clears below the diagonal of the trailing k columns within the top k rows. With
                // columns - l = 5 and k = 2, only A(2,4) is cleared.
                column = columns - l - k + 1;
                for (; column <= columns - l; column++)
                {
                    aColumn = column * lda + aShift;
                    row = column - columns + l + k + 1;
                    for (; row <= k; row++)
                    {
                        a[row + aColumn] = 0d;
                    }
                }
            }

            if (rowsA > k)
            {
                // Offset k + 1 + (columns - l + 1)*lda + aShift addresses A(k+1, columns - l + 1),
                // so the rows below k in the trailing l columns go to qrDecomposer.gyl. U's target
                // offset addresses U(1, k+1).
                qrDecomposer.gyl(rowsA - k, l, ref a, k + 1 + (columns - l + 1) * lda + aShift, lda, ref tau, tauOffset, ref work, workOffset, ref info);
                if (wantU)
                {
                    upperSolver.eru(ResourceStrings.GetString(1920765460), ResourceStrings.GetString(1920765786), rowsA, rowsA - k, System.Math.Min(rowsA - k, l), ref a, k + 1 + (columns - l + 1) * lda + aShift, lda, tau, tauOffset, ref u, 1 + (k + 1) * ldu + uShift, ldu, ref work, workOffset, ref info);
                }

                column = columns - l + 1;
                // With columns 6, l 2, k 1 and rowsA 4, column 5 is cleared from row 3 down and
                // column 6 from row 4 down, that is, below row k plus the column's place in the
                // trailing block.
                for (; column <= columns; column++)
                {
                    aColumn = column * lda + aShift;
                    row = column - columns + k + l + 1;
                    for (; row <= rowsA; row++)
                    {
                        a[row + aColumn] = 0d;
                    }
                }
            }
        }
    }
}
