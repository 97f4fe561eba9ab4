using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DataNortevia
{
    public class Handler
    {
        /// <summary>
        /// Rebuilds a message from JSON text by its numeric Kod. Invalid JSON, a non-object root or
        /// a missing Kod throws before the switch. An unknown code throws with the code and the
        /// full text.
        /// </summary>
        public static Message GetMessage(string tx)
        {
            // The text is parsed twice, once here for Kod alone and again fully by the chosen
            // case.
            var kod = (int)JObject.Parse(tx)["Kod"];
            switch (kod)
            {
                case 1: return JsonConvert.DeserializeObject<Authorization>(tx);
                case 2: return JsonConvert.DeserializeObject<License>(tx);
                case 3: return JsonConvert.DeserializeObject<AuthorizationResponse>(tx);
                case 4: return JsonConvert.DeserializeObject<LicensResponse>(tx);
                case 5: return JsonConvert.DeserializeObject<DeactivateLicense>(tx);
                case 6: return JsonConvert.DeserializeObject<DeactivateLicensResponse>(tx);
                case 7: return JsonConvert.DeserializeObject<BagReport>(tx);
                case 8: return JsonConvert.DeserializeObject<BagReportResponse>(tx);
                case 9: return JsonConvert.DeserializeObject<DataUpdate>(tx);
                case 10: return JsonConvert.DeserializeObject<GetDataCountAccount>(tx);
                case 11: return JsonConvert.DeserializeObject<GetDataCountAccountResponse>(tx);
                case 12: return JsonConvert.DeserializeObject<DataNotificationUser>(tx);
                case 13: return JsonConvert.DeserializeObject<DataNotificationUserResponse>(tx);
                case 14: return JsonConvert.DeserializeObject<LicensInfo>(tx);
                case 15: return JsonConvert.DeserializeObject<Authorization2>(tx);
                case 16: return JsonConvert.DeserializeObject<UserAgent>(tx);
                case 17: return JsonConvert.DeserializeObject<UserAgentResponse>(tx);
                case 18: return JsonConvert.DeserializeObject<Statistic>(tx);
                case 19: return JsonConvert.DeserializeObject<StatusRequest>(tx);
                default: throw new Exception("Не известный тип данных. " + Environment.NewLine + kod + Environment.NewLine + tx);
            }
        }

        /// <summary>
        /// Serializes the runtime type, so subclass properties and Kod are all written.
        /// </summary>
        public static string GetJson(Message ms)
        {
            return JsonConvert.SerializeObject(ms);
        }
    }
}
