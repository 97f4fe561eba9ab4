using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using xNet;
using System.Xml.Serialization;
using System.Runtime.ConstrainedExecution;


namespace Social
{
    /// <summary>
    /// Ошибка при выполнении действия в социальной сети.
    /// </summary>
    public class SocialException : Exception
    {
        public SocialUser user;

        /// <param name="errorCode">Код ошибки, методы возвращающие данный код, можно подсмотреть в документации к данному классу.</param>
        public SocialException(string message, int errorCode) : base(message)
        {
            ErrorCod = errorCode;
        }
        public SocialException(string message, int errorCode, Exception innerException) : base(message, innerException)
        {
            this.ErrorCod = errorCode;
        }
        /// <param name="user">Пользователь который будет использовать этот ip в дальнейшем, если известен.</param>
        public SocialException(string message, int errorCode, SocialUser user) : this(message, errorCode)
        {
            this.user = user;
        }
        /// <param name="urlCheck">Url для проверки, если у вас возникает проблама, то можете создать задачу зайти по этой URL, пройти капчу или вообще что угодно, если требуется.</param>
        public SocialException(string message, int errorCode, SocialUser user, string urlCheck) : this(message, errorCode, user)
        {
            UrlCheck = urlCheck;
        }
        /// <summary>
        /// 1 - Не определена страница, нужно обратиться к разработчику библиотеки.
        /// 2 - Ошибка при использовании прокси, попробуйте сменить прокси. Это вызывается когда прокси невозможно использовать для указанного действия.
        /// 3 - Ошибка при обработки капчи.
        /// 4 - Неправильный логин или пароль.
        /// 5 - avtorization.php
        /// 6 - Невозможно установить прокси из-за ошибка формата данных.
        /// 7 - Ошибка при обработки Cookies аккаунта.
        /// 8 - Не верный S код подтверждения.
        /// 9 - Интерфейс В Контакте.
        /// 10 - Ошибка на стороне В Контакте.
        /// 11 - Страница не найдена.
        /// 12 - Попытка публикаций.
        /// 13 - message_send
        /// 14 - update.php
        /// 15 - adding_interaction
        /// 16 - chat.php
        /// 17 - Активация не пройдена
        /// </summary>
        public int ErrorCod { get; set; }
        /// <summary>
        /// Страница для доп проверки, к примеру это может быть страница запроса капчи, после ее решения, можно возобновить действие.
        /// </summary>
        public string UrlCheck { get; set; }
    }
    /// <summary>
    /// Ошибка с капчей.
    /// </summary>
    public class CapthaException : SocialException
    {
        public CapthaException(string message, int errorCod, string sid) : base(message, errorCod)
        {
            Sid = sid;
        }
        /// <summary>
        /// Идентификатор, к версии 1.74 краевой, используется редко, при ошибках.
        /// </summary>
        public string Sid { get; set; }
        /// <summary>
        /// Изображение, для ввода, данные в формате бинарных данных, его можно декодировать методом Convert.FromBase64String.
        /// </summary>
        public string Test { get; set; }
        /// <summary>
        /// Тип капчи (Тест / Изображение).
        /// </summary>
        public TypeCaptha TCaptha { get; set; }
    }
    /// <summary>
    /// Аккаунт заблокирован.
    /// </summary>
    public class BanException : Exception
    {
        public BanException(string message, SocialUser user) : base(message)
        {
            User = user;
        }
        public BanException(SocialUser user) : base("Аккаунт заблокирован.")
        {
            User = user;
        }
        /// <summary>
        /// В зависимоти заблокирован аккаунт или ip, можно проверить это поле.
        /// </summary>
        public SocialUser User { get; set; }
    }
    /// <summary>
    /// Активация.
    /// </summary>
    public class ActivationException : Exception
    {
        public ActivationException(string url)
        {
            ActivationUrl = url;
        }
        /// <summary>
        /// Ссылка на страницу активации.
        /// </summary>
        public string ActivationUrl { get; set; }
    }

    /// <summary>
    /// Представляет управляемую учетную запись социальной сети с всевозможной функциональностью.
    /// </summary>
    public abstract class SocialUser
    {
        public const string FOLDER_COOKIES = "Cookies";

        static SocialUser()
        {
            // Кодировка windows-1251 (ResponseGetText) доступна только после регистрации поставщика.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public ProxyClient proxyXNET;

        /// <summary>
        /// Информация о пользователе, использовались данные.
        /// </summary>
        public CreateData UserCreateData { get; private set; }
        /// <summary>
        /// Фамилия пользователя.
        /// </summary>
        public string LastName { get; protected set; }
        /// <summary>
        /// Имя пользователя.
        /// </summary>
        public string FirstName { get; protected set; }
        /// <summary>
        /// VK Id пользователя.
        /// </summary>
        public string Id { get; protected set; }
        /// <summary>
        /// URL на фото профиля пользователя.
        /// </summary>
        public string PhotoUrl { get; protected set; }
        /// <summary>
        /// Ссылка на страницу пользователя.
        /// </summary>
        public string UrlPage { get; set; }
        /// <summary>
        /// Количество друзей у пользователя.
        /// </summary>
        public int CountFriend { get; set; }
        /// <summary>
        /// Количество групп, где администратор данный пользователь.
        /// </summary>
        public int CountAdmin { get; set; }
        /// <summary>
        /// Количество новых сообщений у пользователя.
        /// </summary>
        public int CountNewMessage { get; set; }
        /// <summary>
        /// С помощью этого свойства, есть возможность обработать тело Html страницы перед тем как данные будут использоваться библиотекой.
        /// </summary>
        public IBodyInspector BodyInspector { get; set; }
        /// <summary>
        /// С помощью этого свойства, есть возможность обработать байты Html страницы перед тем как данные будут использоваться библиотекой.
        /// Однако в пользу BodyInspector, будет автоматическая обработка, в кодировку 1251, использовать ResponseInspector не рекомендуется, если это не требуется.
        /// </summary>
        public IResponseInspector ResponseInspector { get; set; }

        /// <summary>
        /// Обязательное свойство! Ремикс GP (можно вытянуть из cookies) есть шанс без него, что все будет работать, но лучше указывать.
        /// </summary>
        public string Remixgp { get; set; }
        /// <summary>
        /// Данный делегат вызывается, если требуется разгадать капчу.
        /// </summary>
        public Func<string, TypeCaptha, Task<string>> OnCaptha { get; set; }
        /// <summary>
        /// Делегат для инициализации захвата S кода с номера телефона, для прохождения проверки безопасноости.
        /// </summary>
        public Func<Task<string>> OnSCode { get; set; }

        /// <summary>
        /// Метод для создания учетной записи социальной сети.
        /// </summary>
        /// <param name="data">Данные, содержащие логин, пароль, и другую информацию, для создания.</param>
        /// <param name="OnCaptha">Делегат вызывается, в случае если требуется разгадать капчу</param>
        /// <param name="OnScode">Делегат для инициализации захвата S кода с номера телефона, для прохождения проверки безопасноости.</param>
        /// <param name="remixgp">Обязательное свойство! Ремикс GP (можно вытянуть из cookies) есть шанс без него, что все будет работать, но лучше указывать.</param>
        /// <returns>Вернет созданную учетную запись социальной сети который может работать.</returns>
        public static async Task<T> Create<T>(CreateData data, Func<string, TypeCaptha, Task<string>> OnCaptha, Func<Task<string>> OnScode = null, string remixgp = null) where T : SocialUser, new()
        {
            if (!Security.IsActivation)
                throw new SocialException("Активация не пройдена, работа сборки невозможна.", 17);
            T user = new T();
            user.UserCreateData = data;
            user.OnCaptha = OnCaptha;
            user.OnSCode = OnScode;
            user.Remixgp = remixgp;

            if (data.Proxy != null)
            {
                if (data.ProxyType == ProxyType.Http)
                {
                    user.proxyXNET = new HttpProxyClient(
                        data.Proxy.Address.Host,
                        data.Proxy.Address.Port
                    );
                }
                else if (data.ProxyType == ProxyType.Socks5)
                {
                    user.proxyXNET = new Socks5ProxyClient(
                        data.Proxy.Address.Host,
                        data.Proxy.Address.Port
                    );
                }

                if (data.Proxy.Credentials is NetworkCredential)
                {
                    var credentials = (NetworkCredential)data.Proxy.Credentials;
                    user.proxyXNET.Username = credentials.UserName;
                    user.proxyXNET.Password = credentials.Password;
                }
            }

            await user.Authorization();
            return user;
        }
        /// <summary>
        /// Метод выполняющий авторизацию, при объявлении класса, будет вызван.
        /// </summary>
        protected abstract Task Authorization();

        public abstract Task<string> Publication(PublicationData data);
        public abstract Task FindUser(Func<PageUser, int> funcAdd, FindSetting setting);
        public abstract Task FindGroup(Func<PageGroup, int> funcAdd, FindSetting setting);
        public abstract Task<VisitResponse> Visit(PageUser url);
        public abstract Task Like(string url);
        public abstract Task<Geodata> GetGeodata(string contry, string region, string city);
        public abstract Task AddFriend(PageUser user);
        public abstract Task InviteFriends(PageGroup users, string message);
        public abstract Task<DataCheckAddFriends> CheckNewFriend();
        public abstract Task JoinGroup(PageGroup page);
        public abstract Task NewPassword(string password);
        public abstract Task SendMessage(PublicationData data);
        public abstract Task<PageUser> GetUserInfo(SocialPage page);
        public abstract Task<IncMessage> GetNewMessage();
        public abstract Task<IncMessage[]> GetNewMessages();
        public abstract Task ClearSubs(PageGroup club);
        public abstract Task<PageGroup[]> GetMyGroups();

        private object lockResponseXNet = new object();
        /// <summary>
        /// Отправка запроса на сервер стандартными средствами .NET Framework.
        /// </summary>
        public async Task<HttpWebResponse> Request(HttpWebRequest request)
        {
            // Устанавливаем данные с класса UserCreateData.
            request.Proxy = UserCreateData.Proxy;
            request.CookieContainer = GetCookiesConteiner();
            
            request.UserAgent = UserCreateData.UserAgent;

            HttpWebResponse response = await request.GetResponseAsync().WithTimeout(request.Timeout) as HttpWebResponse;

            // Обновляем куки, если были получены.
            SetCookiesCollection(response.Cookies);

            return response;
        }

        /// <summary>
        /// Отправка запроса на сервер стандартными средствами .NET Framework.
        /// </summary>
        public async Task<HttpWebResponse> RequestControll(Func<HttpWebRequest> getRequest)
        {
            int counter = 2;
            while (true)
            {
                bool err = false;
                ExceptionDispatchInfo capturedException = null;
                try { return await Request(getRequest()); }
                catch (Exception e) { capturedException = ExceptionDispatchInfo.Capture(e); err = true; }


                if (err)
                {
                    if (counter <= 0)
                        capturedException.Throw();
                    await Task.Delay(5000);
                    counter--;
                }
            }
        }

        private object lockCookies = new object();

        /// <summary>
        /// Очистка всех cookie ваших аккаунтов.
        /// </summary>
        public void ClearCookies()
        {
            lock (lockCookies)
            {
                cookies.Clear();

                string path = FOLDER_COOKIES + @"\" + UserCreateData.Login;
                lock (lockCookies)
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
            }
        }
        /// <summary>
        /// Сохранение cookie на диск.
        /// </summary>
        public void SaveCookies()
        {
            if (cookies == null)  // Сохрание Cookie.
                return;

            List<SoCookies> soCookies = new List<SoCookies>();
            lock (lockCookies)
            {
                foreach (Cookie cok in cookies)
                {
                    soCookies.Add(new SoCookies { Domain = cok.Domain, Name = cok.Name, Value = cok.Value });
                }

                if (!Directory.Exists(FOLDER_COOKIES)) // Если папки нет, создадим ее.
                    Directory.CreateDirectory(FOLDER_COOKIES);

                XmlSerializer formatter = new XmlSerializer(typeof(List<SoCookies>));
                using (StreamWriter fs = new StreamWriter(FOLDER_COOKIES + @"\" + UserCreateData.Login, false, Encoding.UTF8)) // Если файл существует, перезаписываем его.
                {
                    formatter.Serialize(fs, soCookies);
                }
            }
        }
        /// <summary>
        /// Загрузка cookie с диска.
        /// </summary>
        public bool LoadCookies()
        {
            string path = FOLDER_COOKIES + @"\" + UserCreateData.Login;

            //Если файла не существует, загрузка не выполняется
            if (!File.Exists(path))
                return false;

            try
            {
                lock (lockCookies)
                {
                    XmlSerializer formatter = new XmlSerializer(typeof(List<SoCookies>));
                    List<SoCookies> sCook = null;
                    using (StreamReader sr = new StreamReader(path))
                    {
                        sCook = formatter.Deserialize(sr) as List<SoCookies>;
                    }

                    foreach (SoCookies e in sCook)
                    {
                        cookies.Add(new Cookie(e.Name, e.Value, "", e.Domain));
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Получение объеденных cookie в контейнер.
        /// </summary>
        public CookieContainer GetCookiesConteiner()
        {
            CookieContainer cookieContainer = new CookieContainer();
            lock (lockCookies)
            {
                foreach (Cookie coo in cookies)
                {
                    cookieContainer.Add(coo);
                }
            }

            return cookieContainer;
        }
        /// <summary>
        /// Получение списка cookie.
        /// </summary>
        public List<Cookie> GetListCookies()
        {
            lock (lockCookies)
            {
                return new List<Cookie>(cookies);
            }
        }
        /// <summary>
        /// Получение cookies в формате словаря, для ICookieDictionary от XNET.
        /// </summary>
        public CookieDictionary GetCookieXNET()
        {
            CookieDictionary cold = new CookieDictionary(false);

            foreach (Cookie cookie in GetListCookies())
            {
                if (!cold.ContainsKey(cookie.Name))
                    cold.Add(cookie.Name, cookie.Value);
            }

            return cold;
        }
        /// <summary>
        /// Получение значения cookie.
        /// </summary>
        public string GetCookieValue(string name)
        {
            var cookie = cookies.Find(a => a.Name == name);
            if (cookie == null)
                return null;
            return cookie.Value;
        }

        /// <summary>
        /// Отправка запроса на сервер используя XNET, для отправки POST данных, лучше использовать PostRequestXNET, возможна неверная передача данных на сервер.
        /// </summary>
        public HttpResponse RequestXNET(HttpRequest request, string url)
        {
            request.Cookies = GetCookieXNET();
            request.Reconnect = true;
            request.ReconnectDelay = 15000;
            request.ReconnectLimit = 2;
            request.Proxy = proxyXNET;
            request.UserAgent = UserCreateData.UserAgent;
            HttpResponse response = request.Get(url);

            SetCookieXNET(response.Cookies, response.Address.Host);

            if (ResponseInspector != null)
                ResponseInspector.ResponseInspect(response);

            return response;
        }


        /// <summary>
        /// Отправка запроса на сервер используя XNET, для отправки POST данных.
        /// </summary>
        public HttpResponse PostRequestXNET(HttpRequest request, string url, byte[] buffer, string contentType, bool ignoreError = false)
        {
            request.Cookies = GetCookieXNET();
            request.Reconnect = true;
            request.ReconnectDelay = 15000;
            request.ReconnectLimit = 2;
            request.Proxy = proxyXNET;

            request.IgnoreProtocolErrors = ignoreError;
            request.UserAgent = UserCreateData.UserAgent;
            HttpResponse response = request.Post(url, buffer, contentType);

            SetCookieXNET(response.Cookies, response.Address.Host);

            if (ResponseInspector != null)
                ResponseInspector.ResponseInspect(response);

            return response;
        }

        /// <summary>
        /// Метод отправляет запрос на сервер используя классы .NET Framework.
        /// </summary>
        public async Task<HttpWebResponse> PostRequest(HttpWebRequest request, byte[] buffer)
        {
            // Заполняем заголовки.
            request.Proxy = UserCreateData.Proxy;
            request.CookieContainer = GetCookiesConteiner();
            
            request.UserAgent = UserCreateData.UserAgent;

            // Отправляем.
            var stream = await request.GetRequestStreamAsync().WithTimeout(request.Timeout);
            stream.Write(buffer, 0, buffer.Length);
            stream.Close();
            HttpWebResponse response = await request.GetResponseAsync().WithTimeout(request.Timeout) as HttpWebResponse;

            // Обновляем куки, если были получены.
            SetCookiesCollection(response.Cookies);

            return response;
        }

        /// <summary>
        /// Метод отправляет запрос на сервер используя классы .NET Framework.
        /// </summary>
        public async Task<HttpWebResponse> PostRequestControll(Func<HttpWebRequest> getRequest, byte[] buffer)
        {
            int counter = 2;
            while (true)
            {
                try { return await PostRequest(getRequest(), buffer); }
                catch (Exception e)
                {
                    if (counter <= 0)
                        throw e;
                    counter--;
                }
            }
        }
        /// <summary>
        /// Превращает ответ в текст, при этом обрабатывает кодировку и сжатие ответа.
        /// </summary>
        public async Task<string> ResponseGetText(HttpWebResponse response)
        {
            string result = string.Empty;
            var encoding = (response.Headers["Content-Type"] != null &&
                response.Headers["Content-Type"].Contains("1251"))
                ? Encoding.GetEncoding(1251)
                : Encoding.UTF8;

            try
            {
                if (response.ContentEncoding == "gzip")
                {
                    using (GZipStream stream = new GZipStream(response.GetResponseStream(), CompressionMode.Decompress))
                    {
                        result = await new StreamReader(stream, encoding).ReadToEndAsync().WithTimeout(20000);
                    }
                }
                else
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        StreamReader sr = new StreamReader(stream, encoding);
                        result = await sr.ReadToEndAsync();
                    }
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }

            if (BodyInspector != null)
                await BodyInspector.ResponseTextInspect(result);
            return result;
        }
        /// <summary>
        /// Получения тела ответа, на основе ответа по XNET.
        /// </summary>
        public async Task<string> ResponseGetTextXNet(HttpResponse response)
        {
            string tx;
            lock (lockResponseXNet)
            {
                var encoding = (response.ContainsHeader("Content-Type") &&
                    GetHeaderXNET(response, "Content-Type").Contains("1251"))
                    ? Encoding.GetEncoding(1251)
                    : Encoding.UTF8;

                byte[] buffer = response.ToBytes();
                tx = encoding.GetString(buffer);
            }

            if (BodyInspector != null)
                await BodyInspector.ResponseTextInspect(tx);

            return tx;
        }
        /// <summary>
        /// Получения тела ответа, по запросу в виде строки.
        /// </summary>
        public async Task<string> GetRequestString(HttpWebRequest request)
        {
            using (HttpWebResponse response = await Request(request))
            {
                return await ResponseGetText(response);
            }
        }
        /// <summary>
        /// Получения тела ответа, по запросу в виде строки.
        /// </summary>
        public async Task<string> PostRequestString(HttpWebRequest request, byte[] buffer)
        {
            using (HttpWebResponse response = await PostRequest(request, buffer))
            {
                return await ResponseGetText(response);
            }
        }

        private List<Cookie> cookies = new List<Cookie>();

        /// <summary>
        /// Устанавливает cookie из контейнера в свой контейнер, если такое уже существует, обновляет его значения.
        /// </summary>
        /// <param name="ccollect">Контейнер содержащий cookie, их и нужно установить.</param>
        private void SetCookiesCollection(CookieCollection ccollect)
        {
            int countNew = 0;

            lock (lockCookies)
            {
                foreach (Cookie cookie in ccollect)
                {
                    if (cookie.Value.ToLower() == "deleted")
                    {
                        Cookie isExist = cookies.Find(a => a.Name == cookie.Name && cookie.Domain == a.Domain);
                        if (isExist != null)
                        {
                            cookies.Remove(isExist);
                            countNew++;
                        }
                        continue;
                    }

                    Cookie ci = cookies.Find(a => a.Name == cookie.Name && a.Domain == cookie.Domain);
                    if (ci == null)
                    {
                        cookies.Add(new Cookie(cookie.Name, cookie.Value) { Domain = cookie.Domain });
                    }
                    else
                        ci.Value = cookie.Value;
                    countNew++;
                }
            }

            if (countNew > 0)
                SaveCookies();
        }
        /// <summary>
        /// Устанавливает у учетной записи cookie предоставленные в контейнере.
        /// </summary>
        /// <param name="cookieDictionary">Контейнер для объединения cookies.</param>
        private void SetCookieXNET(xNet.CookieDictionary cookieDictionary, string domain)
        {
            lock (lockCookies)
            {
                foreach (var cookie in cookieDictionary)
                {
                    if (cookie.Value == "\"\"")
                        continue;

                    if (cookie.Value.ToLower() == "deleted")
                    {
                        var isExist = cookies.Find(a => a.Name == cookie.Key);
                        if(isExist != null)
                            cookies.Remove(isExist);
                        continue;
                    }

                    Cookie co = cookies.Find(a => a.Name == cookie.Key);
                    if (co != null)
                    {
                        if (cookie.Key.Contains("remixq_"))
                        {
                            cookies.RemoveAll(a => a.Name.Contains("remixq_"));

                            co.Name = cookie.Key;
                            co.Value = cookie.Value;
                            cookies.Add(co);
                        }

                        co.Value = cookie.Value;
                    }

                    else cookies.Add(new Cookie(cookie.Key, cookie.Value, "", domain));
                }
            }
            SaveCookies();
        }
        /// <summary>
        /// Устанавливает cookie, если такое имя куки найдено, то обновляет его значение.
        /// </summary>
        public void SetCookies(Cookie cookie)
        {
            lock (lockCookies)
            {
                Cookie isExist = cookies.Find(a => a.Name == cookie.Name);
                if (isExist != null)
                    isExist.Value = cookie.Value;
                else cookies.Add(cookie);
            }
        }
        /// <summary>
        /// Метод для удаления cookie из контейнера.
        /// </summary>
        /// <param name="name">Имя удаляемого cookie.</param>
        /// <param name="isContains">Если true, то поиск будет идти при включении имени в cookie, на обычное равенство.</param>
        public void DeleteCookie(string name, bool isContains = false)
        {
            Cookie cok = null;
            lock (lockCookies)
            {
                if (!isContains)
                    cok = cookies.Find(a => a.Name == name);
                else cok = cookies.Find(a => a.Name.Contains(name));

                if(cok == null) return;
                cookies.Remove(cok);
            }
        }

        /// <summary>
        /// Поиск заголовка.
        /// </summary>
        public string GetHeaderXNET(HttpResponse response, string name)
        {
            var head = response.EnumerateHeaders();
            while (head.MoveNext())
            {
                if (head.Current.Key == name)
                    return head.Current.Value;
            }
            return null;
        }

        private static object lockTime = new object();
        private static int lastUnixTime;
        private static DateTime lastGetUnixTime;
        /// <summary>
        /// Метод для получения текущего Unix время с сервера.
        /// </summary>
        public static async Task<int> GetUnixTimeServer()
        {
            lock (lockTime)
            {
                if (lastGetUnixTime != default(DateTime))
                {
                    return lastUnixTime + (int)(DateTime.Now - lastGetUnixTime).TotalSeconds;
                }
            }

            HttpWebRequest request = WebRequest.Create("http://time.service.example/unixtime.ashx") as HttpWebRequest;
            using (WebResponse response = await request.GetResponseAsync())
            {
                using (Stream stream = response.GetResponseStream())
                {
                    StreamReader sr = new StreamReader(stream);
                    string line = await sr.ReadToEndAsync();

                    if (line == null)
                    {
                        return 0;
                    }

                    lock (lockTime)
                    {
                        int unix = int.Parse(line.Trim()); // Время по UNIX.
                        lastGetUnixTime = DateTime.Now;
                        lastUnixTime = unix;

                        // Возвращаем время по юникс UTC
                        return unix;
                    }
                }
            }
        }
    }
    public static class TaskExtension
    {
        public static async Task<T> WithTimeout<T>(this Task<T> task, int duration)
        {
            var retTask = await Task.WhenAny(task, Task.Delay(duration)).ConfigureAwait(false);

            try
            {
                if (retTask is Task<T>)
                    return task.Result;

                throw new TimeoutExceprion();
            }
            catch (Exception e)
            {
                if(e.InnerException != null)
                    throw e.InnerException;
                throw e;
            }
        }
    }
    /// <summary>
    /// Сервер не отвечает.
    /// </summary>
    public class TimeoutExceprion : Exception
    {
        /// <summary>
        /// Сервер не отвечает.
        /// </summary>
        public TimeoutExceprion() : base("Сервер не отвечает на запросы.") { }
    }

    public class DialogInfo
    {
        public string ID { get; set; }
        public string FullName { get; set; }
        public int CountNewMessage { get; set; }
        public string LastMessage { get; set; }
        public string UrlPhoto { get; set; }
    }

    public class GetBanUserGroupDataFind
    {
        /// <summary>
        /// Идентификатор группы.
        /// </summary>
        public string NumIdGroup { get; set; }
        /// <summary>
        /// Ограничение для получения пользователей.
        /// </summary>
        public int Offset { get; set; }
        /// <summary>
        /// Максимальное количество получение.
        /// </summary>
        public int MaxUser { get; set; }
    }

    public class PostAllDataVK
    {
        /// <summary>
        /// Идентификатор для комментария.
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Текст.
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Мультимедиа страницы.
        /// </summary>
        public string[] ContentID { get; set; }
    }
}
