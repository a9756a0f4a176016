/*
 * Abstract base for fittings that adds a pipe diameter and drawing values to T_PipeNode;
 * PIPE_FIX_LEN starts at 0, so the reported length is 0 unless a subclass sets it.
 */
using devDept.Geometry;
using Newtonsoft.Json;
using System.Drawing;

namespace PipeStudio
{
    public abstract class T_Fitting : T_PipeNode
    {
        public int PIPE_DIA;
        public double PIPE_FIX_LEN;
        #region GRAPHICS PARAMATERS
        public double TUBE_DIA = 0.021;
        public double TUBE_LENGHT = 0.100;
        public System.Drawing.Color TUBE_COLOR = System.Drawing.Color.Green;
        #endregion
        public T_Fitting()
        {
            PIPE_FIX_LEN = 0;
        }
        public override double GET_NODE_LENGTH(int out_index)
        {
            return PIPE_FIX_LEN;
        }

    }
}
