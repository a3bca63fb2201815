/*
 * A reference source with serial, passport number, release date and a link to a nuclide by
 * NuclideId; ToString joins them as "Name [Type] Serial, Passport".
 */
using System;

namespace ShewhartControlChart.Database.Model
{
    public class Source
    {
        public long Id { get; set; }
        public NuclideTypes Type { get; set; }
        public string Serial { get; set; }
        public DateTime ReleaseDate { get; set; }
        public string Passport { get; set; }
        public string Name { get; set; }
        public long NuclideId { get; set; }

        public override string ToString()
        {
            return $"{Name} [{Type}] {Serial}, {Passport}";
        }
    }
}
