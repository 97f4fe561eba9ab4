namespace DataNortevia
{
    public class Statistic : Message
    {
         public Statistic()
        {
            Kod = 18;
        }

        public string IDAccount { get; set; }
        /// <summary>
        /// A null array is written as JSON null, not as an empty array.
        /// </summary>
        public string[] MissionsName { get; set; }
        public string Act { get; set; }
        public int TypeAccoutn { get; set; }
    }
}
