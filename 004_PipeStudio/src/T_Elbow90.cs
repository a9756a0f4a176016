/*
 * Elbow node built from a start point and entry and exit directions. The constructor fills
 * offsets, length, diameter and label per node type, then places the single outlet by adding one
 * direction offset for the exit and one for the entry to the start point; it relies on the T_Elbow
 * constructor having already allocated out_position. Allowed continuations exclude only the
 * direction being queried, and index -1 asks about the entry instead of the exit.
 */
using devDept.Geometry;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PipeStudio
{
    public class T_Elbow90 : T_Elbow
    {
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        #region GRAPHICS PARAMATERS
        /// <summary>
        /// These hide the T_Elbow fields of the same name, so code holding the object as T_Elbow
        /// reads 0.021 and Green while code holding it as T_Elbow90 reads 0.02 and Firebrick.
        /// </summary>
        public double TUBE_DIA = 0.02;
        public System.Drawing.Color TUBE_COLOR = System.Drawing.Color.Firebrick;
        #endregion
        /// <summary>
        /// The parameterless constructor still runs T_Elbow's, so the one-slot arrays exist;
        /// Json.NET uses it when CloneMe rebuilds a node.
        /// </summary>
        public T_Elbow90()
        {
        }
        public T_Elbow90(Point3D from, PipeEnum.Directions dirIN, PipeEnum.Directions dirOUT, PipeEnum.NodeType type)
        {
            try
            {
                switch (type)
                {
                    case PipeEnum.NodeType.N_ELBOW:
                        // With RAM_Globale.Instance.i_elbow set each offset is 0.075; otherwise
                        // both are 0 and the outlet sits at the start point.
                        OFFSET_IN = RAM_Globale.Instance.i_elbow ? 0.075 : 0;
                        OFFSET_OUT = RAM_Globale.Instance.i_elbow ? 0.075 : 0;
                        PIPE_FIX_LEN = RAM_Globale.Instance.i_elbow ? 0.070 : 0.070;
                        PIPE_DIA = 00;
                        TYPE = type;
                        LABEL = PipeFunction.GET_String("_90/0mm Elbow Generic");
                        break;
                    case PipeEnum.NodeType.N_ELBOW_90:
                        OFFSET_IN = RAM_Globale.Instance.i_elbow ? 0.075 : 0;
                        OFFSET_OUT = RAM_Globale.Instance.i_elbow ? 0.075 : 0;
                        PIPE_FIX_LEN = RAM_Globale.Instance.i_elbow ? 0.070 : 0.070;
                        PIPE_DIA = 25;
                        TYPE = type;
                        LABEL = PipeFunction.GET_String("_90/25mm Elbow");
                        break;
                    // Any other type leaves TYPE and LABEL unset and both offsets at 0.
                    default:
                        break;
                }

                // position is a fresh copy, so later changes to from do not move the node.
                position = new Point3D(from.X, from.Y, from.Z);
                DIR_IN = dirIN;
                DIR_OUT = dirOUT;
                // Example: start (0,0,0), i_elbow set, dirIN UP and dirOUT EAST give an outlet at
                // (0.075, 0, 0.075).
                out_position[0] = new Point3D(position.X, position.Y, position.Z) + GET_OFFSET_POSITION(dirOUT) + GET_OFFSET_POSITION(dirIN);
            }
            catch (Exception ex)
            {
                // A failure is only logged, leaving the node partly initialised.
                logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Maps a direction to an axis vector of length OFFSET_IN, used for both entry and exit;
        /// none and any unlisted direction give the zero vector.
        /// </summary>
        Point3D GET_OFFSET_POSITION(PipeEnum.Directions dir)
        {
            double x = 0;
            double y = 0;
            double z = 0;

            try
            {
                switch (dir)
                {
                    case PipeEnum.Directions.UP:
                        z = OFFSET_IN;
                        break;
                    case PipeEnum.Directions.DOWN:
                        z = -OFFSET_IN;
                        break;
                    case PipeEnum.Directions.EAST:
                        x = OFFSET_IN;
                        break;
                    case PipeEnum.Directions.WEST:
                        x = -OFFSET_IN;
                        break;
                    case PipeEnum.Directions.NORTH:
                        y = OFFSET_IN;
                        break;
                    case PipeEnum.Directions.SOUTH:
                        y = -OFFSET_IN;
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return new Point3D(x, y, z);
        }
        public override PipeEnum.Directions GET_NODE_DIRECTION(int out_position_index)
        {
            // Index -1 stands for the inlet side; every other index, including 0, reports the
            // outlet direction.
            if (out_position_index == -1)
                return DIR_IN;
            else
                return DIR_OUT;
        }
        /// <summary>
        /// Returns every axis direction except the queried one, its opposite included; for none it
        /// returns all six, and a direction without a case, such as FREE_XY, gives an empty list.
        /// Example: DIR_OUT EAST yields UP, DOWN, WEST, NORTH, SOUTH.
        /// </summary>
        public override List<PipeEnum.Directions> GET_ALOWED_DIRECTION(int out_position_index)
        {
            List<PipeEnum.Directions> ret = new List<PipeEnum.Directions>();

            switch (GET_NODE_DIRECTION(out_position_index))
            {
                case PipeEnum.Directions.UP:
                    ret.Add(PipeEnum.Directions.DOWN);
                    ret.Add(PipeEnum.Directions.EAST);
                    ret.Add(PipeEnum.Directions.NORTH);
                    ret.Add(PipeEnum.Directions.SOUTH);
                    ret.Add(PipeEnum.Directions.WEST);
                    break;
                case PipeEnum.Directions.DOWN:
                    ret.Add(PipeEnum.Directions.UP);
                    ret.Add(PipeEnum.Directions.EAST);
                    ret.Add(PipeEnum.Directions.NORTH);
                    ret.Add(PipeEnum.Directions.SOUTH);
                    ret.Add(PipeEnum.Directions.WEST);
                    break;
                case PipeEnum.Directions.EAST:
                    ret.Add(PipeEnum.Directions.UP);
                    ret.Add(PipeEnum.Directions.DOWN);
                    ret.Add(PipeEnum.Directions.WEST);
                    ret.Add(PipeEnum.Directions.NORTH);
                    ret.Add(PipeEnum.Directions.SOUTH);
                    break;
                case PipeEnum.Directions.NORTH:
                    ret.Add(PipeEnum.Directions.UP);
                    ret.Add(PipeEnum.Directions.DOWN);
                    ret.Add(PipeEnum.Directions.SOUTH);
                    ret.Add(PipeEnum.Directions.EAST);
                    ret.Add(PipeEnum.Directions.WEST);
                    break;
                case PipeEnum.Directions.SOUTH:
                    ret.Add(PipeEnum.Directions.UP);
                    ret.Add(PipeEnum.Directions.DOWN);
                    ret.Add(PipeEnum.Directions.NORTH);
                    ret.Add(PipeEnum.Directions.EAST);
                    ret.Add(PipeEnum.Directions.WEST);
                    break;
                case PipeEnum.Directions.WEST:
                    ret.Add(PipeEnum.Directions.UP);
                    ret.Add(PipeEnum.Directions.DOWN);
                    ret.Add(PipeEnum.Directions.NORTH);
                    ret.Add(PipeEnum.Directions.SOUTH);
                    ret.Add(PipeEnum.Directions.EAST);
                    break;
                case PipeEnum.Directions.none:
                    ret.Add(PipeEnum.Directions.UP);
                    ret.Add(PipeEnum.Directions.DOWN);
                    ret.Add(PipeEnum.Directions.SOUTH);
                    ret.Add(PipeEnum.Directions.EAST);
                    ret.Add(PipeEnum.Directions.NORTH);
                    ret.Add(PipeEnum.Directions.WEST);
                    break;
            }
            return ret;
        }
    }
}
