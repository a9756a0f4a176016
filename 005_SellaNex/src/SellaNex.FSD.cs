/*
 * Declares what every FSD command exposes: its address, its command type and its serialized bytes.
 */
namespace SellaNex
{
    namespace Data
    {
        //
        // generico di un comando FSD
        //
        public interface IFSD_Command
        {
            FSD_Address Address { get; }
            FSD_CommandType Command { get; }
            
            byte[] Serialize();
        }
    }
}
