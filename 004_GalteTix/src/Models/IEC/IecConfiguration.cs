/*
 * Holds the folder paths, name and version that describe an IEC setup, as plain settable values.
 */
namespace GalteTix.Models.IEC
{
    public class IecConfiguration
    {
        public string IecFolderPath { get; set; }
        public string GcoName { get; set; }
        public string Version { get; set; }
        public string StartupFolder { get; set; }
        public string ExchangeFolder { get; set; }
    }
}
