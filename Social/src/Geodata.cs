namespace Social
{
    /// <summary>
    /// Географические данные.
    /// </summary>
    public class Geodata
    {
    }
}
