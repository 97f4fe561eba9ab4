using System.Threading.Tasks;

namespace Social
{
    /// <summary>
    /// Описание интерфейса проверки тела запроса.
    /// </summary>
    public interface IBodyInspector
    {
        /// <summary>
        /// Проверка текста в теле запроса 
        /// </summary>
        /// <returns>Асинхронная задача</returns>
        Task ResponseTextInspect(string tx);
    }
}
