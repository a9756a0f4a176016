/*
 * Holds shared calculation state: Instance builds one RAM_Calcolo through Lazy on first access and
 * returns that same object afterwards, and its public fields keep the current sensor, tree, node
 * list, action and numeric settings. The constructor is public, so other instances can also be
 * made. C_PipeDia pairs a node Guid with its own copy of a double array.
 */
using devDept.Geometry;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static PipeStudio.PipeEnum;

namespace PipeStudio
{
    public sealed class RAM_Calcolo
    {
        public bool force_lambda = false;
        public R_Sensor current_Sensor;
        public T_PipeTree current_Tree;
        public Guid current_Guid;
        public C_PipeCalcTree calc_tree;
        public List<T_PipeNode> epl;
        #region Singleton
        private static readonly Lazy<RAM_Calcolo> lazy =
        new Lazy<RAM_Calcolo>(() => new RAM_Calcolo());

        public static RAM_Calcolo Instance { get { return lazy.Value; } }
        #endregion
        public CalcType currentAction = CalcType.Speed;
        public bool continueRun = true;
        public double kappa = 1;
        public double learning_rate = 1;
        public Dictionary<Guid, double> stored_DIA = new Dictionary<Guid, double>();
        public RAM_Calcolo()
        {
        }
    }
    public class C_PipeDia
    {
        public Guid ID_node;
        public double[] df_fori;
        public double max_time;
        public C_PipeDia(double[] df, Guid id)
        {
            // Copies each element, so later edits to the caller's array do not change df_fori.
            df_fori = new double[df.Count()];
            for (int i = 0; i < df.Count(); i++)
            {
                df_fori[i] = df[i];
            }
            ID_node = id;
        }
    }
}
