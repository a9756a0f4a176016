using SellaNex;

namespace PipeStudio
{
    /// <summary>
    /// One datalog read from the cloud (PipeCloud.GetFA100DatalogBytes): the raw records
    /// (14 bytes each), the reply header and the paging data of the chunk.
    /// </summary>
    public sealed class CloudDatalogResult
    {
        public byte[] Bytes;
        public string LastId;
        public ReplyHeader Header;
        public int NumBlocks;
        public int NumEvents;
        public int DataLen;
    }
}
