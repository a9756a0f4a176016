/*
 * Hole node placed at a point with a direction and a diameter. The node type decides whether it
 * ends the branch: N_TEST_HOLE, N_0_HOLE and HOLE_TO_DESIGN get no outlets, while N_MANUAL_HOLE
 * and other types get one. i_is_sens marks a hole with positive diameter that is not a test hole,
 * and T_PipeNode.i_is_test_path is false at such holes.
 */
using devDept.Geometry;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PipeStudio
{
    public class T_Hole : T_PipeNode
    {
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public PipeEnum.Directions DIRECTION;
        public double r_dia;
        public bool i_is_sens 
        {
            // Example: r_dia 2 with i_is_test false gives true; r_dia 0, or i_is_test true, gives
            // false.
            get
            {
                if (i_is_test) return false;
                return r_dia > 0;
            }
        }
        public bool i_is_test;
        #region GRAPHICS PARAMATERS
        public double TUBE_DIA = 0.015;
        public double TUBE_LENGHT = 0.015;
        public double JOINT_DIA = 0.100;
        public System.Drawing.Color TUBE_COLOR = System.Drawing.Color.Black;
        #endregion
        /// <summary>
        /// Leaves next, out_position and DIRECTION at their defaults; only i_is_test is set.
        /// </summary>
        public T_Hole() 
        {
            i_is_test = false;
        }
        /// <summary>
        /// d defaults to 2, so a hole made without a diameter counts as a sensor hole.
        /// </summary>
        public T_Hole(Point3D from, PipeEnum.Directions dir, PipeEnum.NodeType type = PipeEnum.NodeType.N_MANUAL_HOLE, int d = 2)
        {
            try
            {
                LABEL = PipeFunction.GET_String("_NONAME");
                INDEX = 0;
                TYPE = type;
                DIRECTION = dir;
                r_dia = d;
                r_flow = -1;
                r_velocita = -1;

                i_is_test = false;
                switch (type)
                {
                    case PipeEnum.NodeType.N_MANUAL_HOLE:
                        MAX_NUM_OUT = 1;
                        break;
                    case PipeEnum.NodeType.N_TEST_HOLE:
                    case PipeEnum.NodeType.N_0_HOLE:
                    case PipeEnum.NodeType.HOLE_TO_DESIGN:
                        MAX_NUM_OUT = 0;
                        break;
                    default:
                        MAX_NUM_OUT = 1;
                        break;
                }

                // With MAX_NUM_OUT 0 both arrays are empty and the hole is a leaf; with 1 the
                // single outlet slot stays null.
                out_position = new Point3D[MAX_NUM_OUT];
                next = new T_PipeNode[MAX_NUM_OUT];
                position = new Point3D(from.X, from.Y, from.Z);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
        public override PipeEnum.Directions GET_NODE_DIRECTION(int out_position_index)
        {
            return DIRECTION;
        }
        public override List<PipeEnum.Directions> GET_ALOWED_DIRECTION(int out_position_index)
        {
            List<PipeEnum.Directions> ret = new List<PipeEnum.Directions>();
            ret.Add(PipeEnum.Directions.none);
            return ret;
        }
        public override double GET_NODE_LENGTH(int out_position_index)
        {
            return 0;
        }
    }
}
