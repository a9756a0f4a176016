/*
 * Straight pipe segment from position to out_position[0], with inner and outer diameters and
 * colour chosen by type. Its direction is classified from the coordinate differences, its only
 * allowed continuation is FREE_XY, and its length is the distance between the two ends rounded to
 * three decimals.
 */
using devDept.Geometry;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;

namespace PipeStudio
{
    public class T_Pipe : T_PipeNode
    {
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public int PIPE_DIA_INT;
        public int PIPE_DIA_EXT;
        public int HOLE_DIA_MAX;
        #region GRAPHICS PARAMATERS
        public double TUBE_DIA = 0.02;
        public System.Drawing.Color TUBE_COLOR = System.Drawing.Color.Firebrick;
        #endregion

        public T_Pipe() { }
        public T_Pipe(Point3D from, Point3D to, PipeEnum.NodeType type = PipeEnum.NodeType.N_PVC_PIPE)
        {
            try
            {
                TYPE = type;
                MAX_NUM_OUT = 1;
                next = new T_PipeNode[MAX_NUM_OUT];
                out_position = new Point3D[MAX_NUM_OUT];
                position = new Point3D(from.X, from.Y, from.Z);
                // Both ends are copied, so the caller's points can change without moving the pipe.
                out_position[0] = new Point3D(to.X, to.Y, to.Z);

                // Types other than N_PVC_PIPE and N_FLEX_PIPE keep zero diameters, the Firebrick
                // colour and no label.
                switch (type)
                {
                    case PipeEnum.NodeType.N_PVC_PIPE:
                        PIPE_DIA_INT = 21;
                        PIPE_DIA_EXT = 25;
                        LABEL = "GenericPipe";
                        break;
                    case PipeEnum.NodeType.N_FLEX_PIPE:
                        TUBE_COLOR = System.Drawing.Color.Gray;
                        PIPE_DIA_INT = 8;
                        PIPE_DIA_EXT = 12;
                        LABEL = "FlexPipe";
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
            double xdistance = Math.Abs(position.X - out_position[out_position_index].X);
            double ydistance = Math.Abs(position.Y - out_position[out_position_index].Y);
            double zdistance = Math.Abs(position.Z - out_position[out_position_index].Z);

            // Equal X and Y spans are read as vertical, which covers the case where both are zero;
            // the sign of the Z change then picks DOWN or UP, and a zero-length pipe gives UP.
            // Example: (0,0,0) to (0,0,1) gives UP.
            if (xdistance == ydistance)
            {
                if (position.Z - out_position[out_position_index].Z > 0)
                    return PipeEnum.Directions.DOWN;
                else
                    return PipeEnum.Directions.UP;
            }
            else if (xdistance == 0)
            {
                // Example: (0,0,0) to (0,2,0) gives NORTH.
                if ((position.Y - out_position[out_position_index].Y) > 0)
                    return PipeEnum.Directions.SOUTH;
                else
                    return PipeEnum.Directions.NORTH;
            }
            else if (ydistance == 0)
            {
                // Example: (1,0,0) to (0,0,0) gives WEST.
                if ((position.X - out_position[out_position_index].X) > 0)
                    return PipeEnum.Directions.WEST;
                else
                    return PipeEnum.Directions.EAST;
            }
            else
                return PipeEnum.Directions.FREE_XY;
        }
        public override List<PipeEnum.Directions> GET_ALOWED_DIRECTION(int out_position_index)
        {
            List<PipeEnum.Directions> ret = new List<PipeEnum.Directions>();
            ret.Add(PipeEnum.Directions.FREE_XY);
            return ret;
        }
        public override double GET_NODE_LENGTH(int out_position_index)
        {
            double ret = 0;
            // A missing end gives length 0, but the index must still lie inside the array.
            // Example: (0,0,0) to (3,4,0) gives 5.
            if (out_position[out_position_index] != null)
            {
                ret = Math.Round(position.DistanceTo(out_position[out_position_index]), 3);
            }
            return ret;
        }
    }
}
