using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace SellaNex
{
    /// <summary>
    /// General SellaNex error returned by API 
    /// </summary>
    public class TalmenexAPIEXception : Exception
    {
        public TalmenexAPIEXception() { }

        public TalmenexAPIEXception(string msg) : base(msg) { }
    }
}
