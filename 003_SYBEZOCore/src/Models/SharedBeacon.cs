namespace SYBEZO.Core.Models
{
    /// <summary>
    /// One ranged beacon: its identifiers as text and its distance in metres (0 or less when it
    /// could not be measured).
    /// </summary>
    public class SharedBeacon
    {
        public SharedBeacon(string uuid, string major, string minor, double distance)
        {
            Uuid = uuid;
            Major = major;
            Minor = minor;
            Distance = distance;
        }

        public string Uuid { get; set; }
        public string Major { get; set; }
        public string Minor { get; set; }
        public double Distance { get; set; }
    }
}
