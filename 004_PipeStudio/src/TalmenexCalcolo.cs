namespace BeldenoCloudAPI.Calcoli
{
    public static class TalmenexCalcolo
    {
        /// <summary>
        /// Calculation state of a sensor as kept in R_Sensor.i_calc_status: 0 not calculated,
        /// 1 calculated, 2 failed.
        /// </summary>
        public enum TALMENEX_CALCOLATION
        {
            NOT_CALCULATED = 0
        }
    }
}
