/*
 * Small record of an accessory: a NodeType and a count under a fresh Guid; constructor errors are
 * logged rather than thrown, so an object is always returned.
 */
using System;

namespace PipeStudio
{
    public class T_Accessory
    {
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public Guid ID;
        public int number;
        public PipeEnum.NodeType type;
        public T_Accessory(PipeEnum.NodeType t,int n)
        {
            try
            {
                ID = Guid.NewGuid();
                number = n;
                type = t;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
    }
}
