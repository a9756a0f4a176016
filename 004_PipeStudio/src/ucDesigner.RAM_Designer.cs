/*
 * Nested in ucDesigner, a lazily created singleton keeps designer state shared across calls: the
 * current floor and tree, indices, font and flex sizes, and the last dimension text typed in.
 * SET_inputDimText stores that text, and GET_quotas turns it into a number.
 */
using System;
using System.Windows.Forms;
using static PipeStudio.PipeEnum;

namespace PipeStudio
{
    public partial class ucDesigner : System.Windows.Forms.UserControl
    {
        public sealed class RAM_Designer
        {
            readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
            public R_Floor current_floor;
            public int font_size = 10;
            public int floor_index;
            public int h_index;
            public T_PipeTree current_tree;
            
            private static readonly Lazy<RAM_Designer> lazy = new Lazy<RAM_Designer>(() =>
            {
                return new RAM_Designer();
            });
            public static RAM_Designer Instance { get { return lazy.Value; } }
            public double flex_size = 1;
            private string input_dim_text = "";
            public void SET_inputDimText(string s)
            {
                input_dim_text = s;
            }
            public double GET_quotas() { 
                try
                {
                    // Integer text is divided by 100, e.g. "250" gives 2.5; empty or decimal text
                    // such as "2.5" fails, is logged, and yields 0.
                    return Convert.ToInt32(input_dim_text ) / 100.0;
                }catch(Exception e)
                {
                    logger.Error(e.Message);
                }
                return 0;
            }
        }
        public delegate void EventHandlerUpdateDesigner(object sender, int plan_index, EventArgs args);
    }

}
