/*
 * Labelled quadratic: GET_Value returns f_xx·x² + f_x·x + f_c, e.g. coefficients 1, 2, 3 at x = 2
 * give 11.
 */
using System;

namespace PipeStudio
{
    public struct U_CalcFunction
    {
        public string LABEL;
        public double f_xx;
        public double f_x;
        public double f_c;

        public double GET_Value(double x)
        {
            return this.f_xx * Math.Pow(x, 2) + this.f_x * x + this.f_c;

        }
    }
}
