using System;

namespace ShewhartControlChart.Database.Model
{
    /// <summary>
    /// Модель спекртометра/радиометра
    /// </summary>
    public class Device
    {
        public long Id { get; set; }

        /// <summary>
        /// Объект текущей модели
        /// </summary>
        public NuclideTypes Type { get; set; }

        public string Serial { get; set; }
        /// <summary>
        /// Relative error of the device, in percent, from which Sko is taken.
        /// </summary>
        public int Delta { get; set; }
        public DateTime ReleaseDate { get; set; }

        public override string ToString()
        {
            return $"[{Type}], {Serial}";
        }
    }
}
