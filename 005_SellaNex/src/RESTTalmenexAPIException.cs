/*
 * Builds an exception from a REST error reply, reading its ErrMsg and Status, or using an empty
 * message and UNIMPLEMENTED when no reply is given.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SellaNex
{
    public class RESTTalmenexAPIException : TalmenexAPIEXception
    {
        public string APIMessage { get; private set; } 
        public ErrorCode ErrorCode { get; private set; }
        
        public RESTTalmenexAPIException(JObject result = null) 
        {
            if (result != null)
            {
                // Like ReplyHeader, only the low sixteen bits of Status are kept, and a missing
                // Status token throws.
                this.APIMessage = (string)result.SelectToken("ErrMsg");
                // For example, a Status of 0x10005 keeps only 5 before the cast to ErrorCode.
                this.ErrorCode = (ErrorCode)(int)((long)result.SelectToken("Status") & 0xFFFF);
            }
            else
            {
                this.APIMessage = string.Empty;
                this.ErrorCode = ErrorCode.UNIMPLEMENTED;
            }
        }

        /// <summary>
        /// With no reply, the message is "UNIMPLEMENTED: ".
        /// </summary>
        public override string Message => ErrorCode.ToString() + ": " + APIMessage;
    }
}
