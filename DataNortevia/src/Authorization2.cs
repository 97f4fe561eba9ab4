namespace DataNortevia
{
    public class Authorization2 : Authorization
    {
        public Authorization2()
        {
            // Replaces the inherited code 1, so Handler rebuilds this as Authorization2.
            Kod = 15;
        }
    }
}
