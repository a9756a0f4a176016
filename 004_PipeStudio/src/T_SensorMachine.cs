/*
 * Sensor box node: for N_SENSOR_FA100 the constructor sets box sizes, two outlets and one exhaust
 * point around the given point, and SET_OUT_POSITION later places the outlets again from position
 * and s_direction. The node always reports UP as its direction and allowed continuation, and a
 * length of 0. RefreshUDM rescales the drawing sizes in place.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;

namespace PipeStudio
{
    public class T_SensorMachine : T_PipeNode
    {
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        [JsonConverter(typeof(Point3DArrayConverter))]
        public Point3D[] ex_position { get; set; }
        public PipeEnum.Directions s_direction;
        public T_PipeNode exhaust;
        public int MAX_NUM_EX;
        #region GRAPHICS PARAMATERS
        public double BOX_SIZE_X = 10;
        public double BOX_SIZE_Y = 10;
        public double BOX_SIZE_Z = 10;
        public Color BOX_COLOR = Color.Cyan;
        public double TUBE_DIA = 0.02;
        public Color TUBE_COLOR = Color.Firebrick;
        #endregion

        /// <summary>
        /// Allocates one exhaust slot; out_position and next stay null.
        /// </summary>
        public T_SensorMachine()
        {
            ex_position = new Point3D[1];
        }
        /// <summary>
        /// Multiplies in place, so each call compounds: udm 0.001 turns a box size of 10 into 0.01,
        /// and a second call gives 0.00001. Outlet and exhaust points are not rescaled.
        /// </summary>
        public void RefreshUDM(double udm)
        {
            BOX_SIZE_X *= udm;
            BOX_SIZE_Y *= udm;
            BOX_SIZE_Z *= udm;
            TUBE_DIA *= udm;
        }
        public T_SensorMachine(Point3D point, PipeEnum.NodeType type)
        {
            try
            {
                // Other types leave MAX_NUM_OUT and MAX_NUM_EX at 0, so next is empty and
                // out_position and ex_position stay unassigned.
                if (type == PipeEnum.NodeType.N_SENSOR_FA100)
                {
                    MAX_NUM_OUT = 2;
                    MAX_NUM_EX = 1;
                    BOX_SIZE_X = 0.2;
                    BOX_SIZE_Y = 0.4;
                    BOX_SIZE_Z = 0.5;
                    FIX_DP = 0.0;
                    LABEL = PipeFunction.GET_String("_TalmenexSensor_FA100_unasigned");
                    out_position = new Point3D[MAX_NUM_OUT];
                    ex_position = new Point3D[MAX_NUM_EX];
                    // Outlets sit 0.55 above the point, 0.05 either side on Y, and the exhaust
                    // 0.01 below; the 0.5 term is a literal and does not follow BOX_SIZE_Z.
                    out_position[0] = point + new Point3D(0.0, -0.05, 0.5 + 0.05);
                    out_position[1] = point + new Point3D(0.0, 0.05, 0.5 + 0.05);
                    ex_position[0] = new Point3D(point.X, point.Y, point.Z - 0.01);
                }
                ID = Guid.NewGuid();
                position = new Point3D(point.X, point.Y, point.Z);
                TYPE = type;
                s_direction = PipeEnum.Directions.none;
                // next is sized after MAX_NUM_OUT is known, one slot per outlet.
                next = new T_PipeNode[MAX_NUM_OUT];
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
        public override double GET_NODE_LENGTH(int out_position_index)
        {
            return 0;
        }
        public override PipeEnum.Directions GET_NODE_DIRECTION(int out_position_index)
        {
            return PipeEnum.Directions.UP;
        }
        public override List<PipeEnum.Directions> GET_ALOWED_DIRECTION(int out_position_index)
        {
            List<PipeEnum.Directions> ret = new List<PipeEnum.Directions>();
            ret.Add(PipeEnum.Directions.UP);
            return ret;
        }
        /// <summary>
        /// Call after changing position or s_direction; ex_position is not moved. FA100 outlets
        /// stay 0.55 up and 0.1 apart, turned by s_direction: SOUTH along X +/-, WEST along Y +/-,
        /// NORTH along X -/+, any other along Y -/+.
        /// </summary>
        public void SET_OUT_POSITION()
        {
            try
            {
                switch (TYPE)
                {
                    case PipeEnum.NodeType.N_SENSOR:
                        // N_SENSOR fills only the first outlet slot, directly above position.
                        out_position[0] = position + new Point3D(0.0, 0.0, 0.5 + 0.05);
                        break;

                    case PipeEnum.NodeType.N_SENSOR_FA100:
                        switch (s_direction)
                        {
                            case PipeEnum.Directions.SOUTH:
                                out_position[0] = position + new Point3D(0.05, 0.0, 0.5 + 0.05);
                                out_position[1] = position + new Point3D(-0.05, 0.0, 0.5 + 0.05);
                                break;

                            case PipeEnum.Directions.WEST:
                                out_position[0] = position + new Point3D(0.0, 0.05, 0.5 + 0.05);
                                out_position[1] = position + new Point3D(0.0, -0.05, 0.5 + 0.05);
                                break;

                            case PipeEnum.Directions.NORTH:
                                // Example: position (1,1,0) with NORTH gives outlets (0.95,1,0.55)
                                // and (1.05,1,0.55).
                                out_position[0] = position + new Point3D(-0.05, 0.0, 0.5 + 0.05);
                                out_position[1] = position + new Point3D(0.05, 0.0, 0.5 + 0.05);
                                break;

                            default:
                                out_position[0] = position + new Point3D(0.0, -0.05, 0.5 + 0.05);
                                out_position[1] = position + new Point3D(0.0, 0.05, 0.5 + 0.05);
                                break;
                        }
                        break;


                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
    }
}
