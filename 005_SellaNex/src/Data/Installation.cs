/*
 * Groups an installation's id and name with its fire control panels and smoke detectors.
 */
using System.Collections.Generic;

namespace SellaNex.Data
{
    public class Installation
    {
        public ulong Id;
        public string Name;
        public List<FireControlPanelBase> FCP = new List<FireControlPanelBase>();
        public List<FireSmokeDetectorBase> FSD = new List<FireSmokeDetectorBase>();
    }
}
