/*
 * Runs one pass of a recurrence over an array z that holds four entries per index, from index
 * first to last. pingPong, 0 or 1, chooses which interleaved entries of each group are read and
 * which are written. The bulk of the indices are handled in a loop. The last two steps are done
 * separately so the method can return the final three d values and the running minimum of d before
 * each of them. Every ratio is guarded by a threshold taken from the Pipeline.
 */
namespace devDept.Meshing
{
    internal sealed class RotationSolver
    {
        private devDept.Meshing.Pipeline pipeline;

        public RotationSolver(devDept.Meshing.Pipeline pipeline) : base()
        {
            this.pipeline = pipeline;
        }

        public RotationSolver() : base()
        {
            var linearAlgebra = new devDept.Meshing.LinearAlgebra();
            var workspace = new devDept.Meshing.Workspace();
            var mapper = new devDept.Meshing.Mapper(workspace);
            var scheduler = new devDept.Meshing.Scheduler(workspace);
            var tracker = new devDept.Meshing.Tracker(workspace);
            var dispatcher = new devDept.Meshing.Dispatcher(workspace, mapper, scheduler, tracker);
            var created = new devDept.Meshing.Pipeline(linearAlgebra, dispatcher);
            pipeline = created;
        }

        /// <summary>
        /// minimum is the smallest d overall, while minimum1 and minimum2 are the smallest d before
        /// the last step and before the last two steps. lastValue, lastValue1 and lastValue2 are
        /// the d values at the end, one step before and two steps before. Index i of z, counted
        /// from 1, is z[i + zShift].
        /// </summary>
        public void ComputeBounds(int first, int last, ref double[] z, int zOffset, int pingPong, ref double minimum, ref double minimum1, ref double minimum2, ref double lastValue, ref double lastValue1, ref double lastValue2)
        {
            var zShift = 0;
            var j4 = 0;
            var j4p2 = 0;
            var d = 0d;
            double temp;
            double minimumE = 0d;
            double safeMinimum = 0d;
            temp = 0d;
            zShift = -1 + zOffset;
            // last must be at least first + 2. For example, first 1 and last 2 return at once,
            // leaving every output unchanged.
            if (last - first - 1 <= 0)
            {
                return;
            }

            safeMinimum = pipeline.bgw(ResourceStrings.GetString(1920765703));
            // For first 1 and pingPong 0, j4 is 1, so d starts from z(1) and minimumE from z(5);
            // pingPong 1 moves both up by one.
            j4 = 4 * first + pingPong - 3;
            minimumE = z[j4 + 4 + zShift];
            d = z[j4 + zShift];
            minimum = d;
            if (pingPong == 0)
            {
                j4 = 4 * first;
                // Covers indices first to last - 3 in steps of four. For first 1 and last 5, j4
                // takes the values 4 and 8.
                for (; j4 <= 4 * (last - 3); j4 += 4)
                {
                    z[j4 - 2 + zShift] = d + z[j4 - 1 + zShift];
                    // A zero sum restarts the recurrence: the written entry becomes 0, d starts
                    // again from the next group, minimum restarts at that d, and minimumE restarts
                    // at 0.
                    if (z[j4 - 2 + zShift] == 0d)
                    {
                        z[j4 + zShift] = 0d;
                        d = z[j4 + 1 + zShift];
                        minimum = d;
                        minimumE = 0d;
                    }
                    else
                    {
                        // For positive values both tests hold exactly when the ratio
                        // z(j4+1)/z(j4-2) lies strictly between safeMinimum and 1/safeMinimum.
                        // Only then is the ratio formed once and reused; otherwise each product is
                        // formed with its division done first.
                        if (safeMinimum * z[j4 + 1 + zShift] < z[j4 - 2 + zShift] && safeMinimum * z[j4 - 2 + zShift] < z[j4 + 1 + zShift])
                        {
                            temp = z[j4 + 1 + zShift] / z[j4 - 2 + zShift];
                            z[j4 + zShift] = z[j4 - 1 + zShift] * temp;
                            d *= temp;
                        }
                        else
                        {
                            z[j4 + zShift] = z[j4 + 1 + zShift] * (z[j4 - 1 + zShift] / z[j4 - 2 + zShift]);
                            d = z[j4 + 1 + zShift] * (d / z[j4 - 2 + zShift]);
                        }
                    }

                    minimum = System.Math.Min(minimum, d);
                    minimumE = System.Math.Min(minimumE, z[j4 + zShift]);
                }
            }
            else
            {
                // Same recurrence, with each read and write moved by one entry within its group.
                j4 = 4 * first;
                for (; j4 <= 4 * (last - 3); j4 += 4)
                {
                    z[j4 - 3 + zShift] = d + z[j4 + zShift];
                    if (z[j4 - 3 + zShift] == 0d)
                    {
                        z[j4 - 1 + zShift] = 0d;
                        d = z[j4 + 2 + zShift];
                        minimum = d;
                        minimumE = 0d;
                    }
                    else
                    {
                        if (safeMinimum * z[j4 + 2 + zShift] < z[j4 - 3 + zShift] && safeMinimum * z[j4 - 3 + zShift] < z[j4 + 2 + zShift])
                        {
                            temp = z[j4 + 2 + zShift] / z[j4 - 3 + zShift];
                            z[j4 - 1 + zShift] = z[j4 + zShift] * temp;
                            d *= temp;
                        }
                        else
                        {
                            z[j4 - 1 + zShift] = z[j4 + 2 + zShift] * (z[j4 + zShift] / z[j4 - 3 + zShift]);
                            d = z[j4 + 2 + zShift] * (d / z[j4 - 3 + zShift]);
                        }
                    }

                    minimum = System.Math.Min(minimum, d);
                    minimumE = System.Math.Min(minimumE, z[j4 - 1 + zShift]);
                }
            }

            lastValue2 = d;
            minimum2 = minimum;
            j4 = 4 * (last - 2) - pingPong;
            // j4 and j4p2 merge both layouts. For last 5, pingPong 0 gives j4 12 and j4p2 11,
            // matching the loop's j4 - 1; pingPong 1 gives 11 and 12, matching the loop's j4 - 3
            // and j4 read position.
            j4p2 = j4 + 2 * pingPong - 1;
            z[j4 - 2 + zShift] = lastValue2 + z[j4p2 + zShift];
            if (z[j4 - 2 + zShift] == 0d)
            {
                z[j4 + zShift] = 0d;
                lastValue1 = z[j4p2 + 2 + zShift];
                minimum = lastValue1;
                minimumE = 0d;
            }
            else
            {
                if (safeMinimum * z[j4p2 + 2 + zShift] < z[j4 - 2 + zShift] && safeMinimum * z[j4 - 2 + zShift] < z[j4p2 + 2 + zShift])
                {
                    temp = z[j4p2 + 2 + zShift] / z[j4 - 2 + zShift];
                    z[j4 + zShift] = z[j4p2 + zShift] * temp;
                    lastValue1 = lastValue2 * temp;
                }
                else
                {
                    z[j4 + zShift] = z[j4p2 + 2 + zShift] * (z[j4p2 + zShift] / z[j4 - 2 + zShift]);
                    lastValue1 = z[j4p2 + 2 + zShift] * (lastValue2 / z[j4 - 2 + zShift]);
                }
            }

            minimum = System.Math.Min(minimum, lastValue1);
            // minimum1 is taken before the final step. In the zero case minimum has just restarted
            // at lastValue1.
            minimum1 = minimum;
            j4 += 4;
            j4p2 = j4 + 2 * pingPong - 1;
            z[j4 - 2 + zShift] = lastValue1 + z[j4p2 + zShift];
            if (z[j4 - 2 + zShift] == 0d)
            {
                z[j4 + zShift] = 0d;
                lastValue = z[j4p2 + 2 + zShift];
                minimum = lastValue;
                minimumE = 0d;
            }
            else
            {
                if (safeMinimum * z[j4p2 + 2 + zShift] < z[j4 - 2 + zShift] && safeMinimum * z[j4 - 2 + zShift] < z[j4p2 + 2 + zShift])
                {
                    temp = z[j4p2 + 2 + zShift] / z[j4 - 2 + zShift];
                    z[j4 + zShift] = z[j4p2 + zShift] * temp;
                    lastValue = lastValue1 * temp;
                }
                else
                {
                    z[j4 + zShift] = z[j4p2 + 2 + zShift] * (z[j4p2 + zShift] / z[j4 - 2 + zShift]);
                    lastValue = z[j4p2 + 2 + zShift] * (lastValue1 / z[j4 - 2 + zShift]);
                }
            }

            minimum = System.Math.Min(minimum, lastValue);
            // The final d and the smallest written entry, minimumE, are stored back into z at
            // places fixed by last and pingPong.
            z[j4 + 2 + zShift] = lastValue;
            z[4 * last - pingPong + zShift] = minimumE;
        }
    }
}
