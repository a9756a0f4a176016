/*
 * Carries amplifier temperatures, booster current and two electrical readings; those two readings
 * arrive in JSON as integer thousandths and are also offered as floats.
 */
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public class FireAmpDiagnostics
    {
        public int BoosterTemperature;
        public int Channel1Temperature;
        public int Channel2Temperature;
        [JsonProperty(nameof(LineResistance))]
        public int LineResistanceInt;
        public int BoosterCurrent;
        [JsonProperty(nameof(PowerSupply))]
        public int PowerSupplyInt;

        [JsonIgnore]
        public float LineResistance
        {
            // Divides by 1000, so a stored 1250 reads as 1.25.
            get => LineResistanceInt / 1000f;
            // The cast truncates, dropping digits past the thousandth.
            set => LineResistanceInt = (int)(value * 1000);
        }

        [JsonIgnore]
        public float PowerSupply
        {
            get => PowerSupplyInt / 1000f;
            set => PowerSupplyInt = (int)(value * 1000);
        }
    }
}
