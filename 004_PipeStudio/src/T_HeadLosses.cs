/*
 * In-line component node with one inlet and one outlet at the same point, so it adds no length and
 * only contributes a fixed FIX_DP value. The constructor picks label, colour and the FIX_DP
 * settings key from the node type: FABS for N_FILTER and TRAP for N_TRAP, both under the FILTER
 * section. It reports no direction and allows no continuation directions.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.Linq;

namespace PipeStudio
{
    public class T_HeadLosses : T_PipeNode
    {
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public double PIPE_FIX_LEN;
        public System.Drawing.Color TUBE_COLOR = System.Drawing.Color.Blue;
        /// <summary>
        /// Leaves next and out_position null, unlike the positioned constructor.
        /// </summary>
        public T_HeadLosses()
        {
            PIPE_FIX_LEN = 0;
        }
        public T_HeadLosses(Point3D from, PipeEnum.NodeType type)
        {
            try
            {
                PIPE_FIX_LEN = 0;
                position = new Point3D(from.X, from.Y, from.Z);
                MAX_NUM_OUT = 1;
                out_position = new Point3D[MAX_NUM_OUT];
                out_position[0] = new Point3D(position.X, position.Y, position.Z);
                next = new T_PipeNode[MAX_NUM_OUT];
                TYPE = type;

                // Types other than N_FILTER and N_TRAP keep FIX_DP at the 0 set by T_PipeNode, the
                // Blue colour and no label.
                switch (type)
                {
                    case PipeEnum.NodeType.N_FILTER:
                        LABEL = PipeFunction.GET_String("_Medium-F type 0.75 filter");
                        TUBE_COLOR = Color.Blue;
                        FIX_DP = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "FILTER", "FABS");
                        break;
                    case PipeEnum.NodeType.N_TRAP:
                        LABEL = PipeFunction.GET_String("_Trappola Condensa WT025 CHT");
                        TUBE_COLOR = Color.DarkCyan;
                        FIX_DP = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "FILTER", "TRAP");
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
        public override PipeEnum.Directions GET_NODE_DIRECTION(int out_position_index)
        {
            return PipeEnum.Directions.none;
        }
        public override List<PipeEnum.Directions> GET_ALOWED_DIRECTION(int out_position_index)
        {
            List<PipeEnum.Directions> ret = new List<PipeEnum.Directions>();
            return ret;
        }
        /// <summary>
        /// Always 0 here, since this class only ever sets PIPE_FIX_LEN to 0.
        /// </summary>
        public override double GET_NODE_LENGTH(int out_index)
        {
            return this.PIPE_FIX_LEN;
        }
    }
}
