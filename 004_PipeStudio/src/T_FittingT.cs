/*
 * T junction node with two outlets that both start at the junction point itself, so each branch
 * begins with zero offset. Diameter and label are set only for N_FITTING_T; the node reports no
 * direction and allows no continuation directions.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PipeStudio
{
    public class T_FittingT : T_Fitting
    {
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Leaves next and out_position null; they stay null unless assigned later, for example by
        /// Json.NET in CloneMe.
        /// </summary>
        public T_FittingT()
        {
        }
        public T_FittingT(Point3D from, PipeEnum.NodeType type)
        {
            try
            {
                position = new Point3D(from.X, from.Y, from.Z);
                MAX_NUM_OUT = 2;
                out_position = new Point3D[MAX_NUM_OUT];
                // Separate copies keep a change to one outlet from moving the other outlet or the
                // position.
                out_position[0] = new Point3D(position.X, position.Y, position.Z);
                out_position[1] = new Point3D(position.X, position.Y, position.Z);
                next = new T_PipeNode[MAX_NUM_OUT];
                TYPE = type;

                if (type == PipeEnum.NodeType.N_FITTING_T)
                {
                    PIPE_DIA = 25;
                    LABEL = PipeFunction.GET_String("_25mm_T Fitting");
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
    }
}
