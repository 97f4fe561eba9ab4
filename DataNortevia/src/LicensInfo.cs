namespace DataNortevia
{
    public class LicensInfo : License
    {
        public LicensInfo()
        {
           // Replaces the inherited code 2, so Handler rebuilds this as LicensInfo.
           Kod = 14;
        }
    }
}
