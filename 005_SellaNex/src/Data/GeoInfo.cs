using Newtonsoft.Json.Linq;

namespace SellaNex.Data
{
    /// <summary>
    /// Geolocalization information
    /// </summary>
    public struct GeoInfo
    {
        /// <summary>
        /// Address of the geolocalization point
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Latitude of the device. Different values of Lat correspond to different latitudes as measured in degrees north or south of the Equator
        /// </summary>
        public float Lat { get; set; }


        /// <summary>
        /// Longitude of the device.  On a map, lines of constant longitude, called meridians, run north and south (meridian is also used as a synonym for longitude).
        /// </summary>
        public float Lng { get; set; }
    }
}
