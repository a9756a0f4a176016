/*
 * Abstract elbow node with one outlet, entry and exit directions and offsets. Its constructor
 * sizes next and out_position to one before any subclass constructor body runs, sets a 0.070 fixed
 * length and loads FIX_DP from the FILTER/ELBOW90 setting through PipeFunction. Length is that
 * fixed value, direction is DIR_OUT, and the only allowed continuation is DIR_OUT itself.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PipeStudio
{
    public abstract class T_Elbow : T_PipeNode
    {
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public int PIPE_DIA;
        public double PIPE_FIX_LEN;
        public double OFFSET_IN;
        public double OFFSET_OUT;
        public PipeEnum.Directions DIR_IN;
        public PipeEnum.Directions DIR_OUT;
        #region GRAPHICS PARAMATERS
        public double TUBE_DIA = 0.021;
        public System.Drawing.Color TUBE_COLOR = System.Drawing.Color.Green;
        #endregion
        public T_Elbow()
        {
            try
            {
                MAX_NUM_OUT = 1;
                PIPE_FIX_LEN = 0.070;
                next = new T_PipeNode[MAX_NUM_OUT];
                out_position = new Point3D[MAX_NUM_OUT];
                FIX_DP = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "FILTER", "ELBOW90");
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
        public override double GET_NODE_LENGTH(int out_index)
        {
            // Reads FIX_DP again on every length request, so it follows the current setting value
            // rather than the one read at construction.
            this.FIX_DP = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "FILTER", "ELBOW90");
            return PIPE_FIX_LEN;
        }
        public override PipeEnum.Directions GET_NODE_DIRECTION(int out_position_index)
        {
            return DIR_OUT;
        }
        public override List<PipeEnum.Directions> GET_ALOWED_DIRECTION(int out_position_index)
        {
            List<PipeEnum.Directions> ret = new List<PipeEnum.Directions>();
            ret.Add(DIR_OUT);
            return ret;
        }
    }

}
