using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SellaNex
{
    /// <summary>
    /// Error returned by the WS API.
    /// </summary>
    public class WSTalmenexAPIException : TalmenexAPIEXception
    {
        public WSTalmenexAPIException() { }

        public WSTalmenexAPIException(string msg) : base(msg) { }
    }
}
