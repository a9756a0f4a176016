/*
 * Abstract node of a pipe tree: next holds the children and out_position the matching outlet
 * points, both sized by MAX_NUM_OUT in subclass constructors, and subclasses supply length,
 * direction and allowed directions per outlet. i_is_test_path walks the subtree recursively, and
 * CloneMe deep-copies a node and everything under it through Json.NET.
 */
using devDept.Geometry;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PipeStudio
{
    public abstract class T_PipeNode
    {
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public Guid ID;
        public int MAX_NUM_OUT;
        public T_PipeNode[] next;
        public String LABEL;
        public int INDEX;
        public double FIX_DP;
        [JsonConverter(typeof(Point3DConverter))]
        public Point3D position { get; set; }
        [JsonConverter(typeof(Point3DArrayConverter))]
        public Point3D[] out_position { get; set; }
        public PipeEnum.NodeType TYPE;
        public double r_velocita;
        public double r_time;
        public double r_flow;
        public double r_sens;
        public bool i_is_visible;
        /// <summary>
        /// True when this node is not a sensor hole and every non-null child is a test path, so a
        /// childless node is true and one sensor hole below makes every ancestor false; JsonIgnore
        /// keeps it out of clones.
        /// </summary>
        [JsonIgnore]
        public bool i_is_test_path
        {
            get 
            {
                try
                {
                    T_Hole tH = this as T_Hole;
                    if (tH != null && tH.i_is_sens) return false;
                    if (next != null) 
                        foreach (T_PipeNode pipeNode in next)
                            if (pipeNode != null && pipeNode.i_is_test_path == false ) return false;
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    return false;
                }

                return true; 
            } 
        }
        public T_PipeNode()
        {
            try
            {
                ID = Guid.NewGuid();
                FIX_DP = 0;
                r_flow = -1;
                r_sens = -1;
                r_velocita = -1;

                i_is_visible = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
        public T_PipeNode CloneMe()
        {
            try
            {
                // TypeNameHandling.All records concrete types so each node returns as its own
                // subclass, and MaxDepth 2048 allows deep next chains, one level per node. ID is
                // copied too, so the clone has the original's Guid; any failure is logged and null
                // returned.
                var temp = JsonConvert.SerializeObject(this, Formatting.None,
                                                 new JsonSerializerSettings
                                                 {
                                                     TypeNameHandling = TypeNameHandling.All,
                                                     MaxDepth = 2048
                                                 });
                return JsonConvert.DeserializeObject<T_PipeNode>(temp, new JsonSerializerSettings()
                {
                    TypeNameHandling = TypeNameHandling.All,
                    MaxDepth = 2048
                });
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return null;
        }
        /// <summary>
        /// The default index of 0 applies only to calls made through a T_PipeNode reference, since
        /// C# takes default arguments from the static type.
        /// </summary>
        public abstract double GET_NODE_LENGTH(int out_position_index = 0);
        public abstract PipeEnum.Directions GET_NODE_DIRECTION(int out_position_index = 0);
        public abstract List<PipeEnum.Directions> GET_ALOWED_DIRECTION(int out_position_index);
    }
}
