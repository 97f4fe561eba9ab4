using System;

namespace DataNortevia
{
    public class DataUpdate : Message
    {
        public DataUpdate()
        {
            Kod = 9;
        }

        public VersionData[] Versions { get; set; }
    }

    public class VersionData
    {
        public string Version { get; set; }
        public string Url { get; set; }
        public string Nitice { get; set; }
        /// <summary>
        /// Written as ISO 8601 text. VersionData has no Kod, so it only travels inside DataUpdate.
        /// </summary>
        public DateTime ReleseDate { get; set; }
    }
}
