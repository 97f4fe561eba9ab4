using xNet;

namespace Social
{
    /// <summary>
    /// Описание интерфейса проверки ответа.
    /// </summary>
    public interface IResponseInspector
    {
        /// <summary>
        /// Проверка ответа.
        /// После каждого запроса, у HttpRequest вызывается данный метод.
        /// </summary>
        /// <param name="response">Ответ от сервера.</param>
        void ResponseInspect(HttpResponse response);
    }
}
