using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace torneTec.SessionManager.Licensing.Gateway
{
    /// <summary>
    /// Calls of the licence gateway web service: each posts a JSON request to
    /// &lt;gateway&gt;/&lt;method&gt; and reads the JSON answer. The gateway address is the appSetting
    /// 'LicenseGatewayUrl' (default: this machine).
    /// </summary>
    public class JsonCall
    {
        private readonly string gatewayUrl = ConfigurationManager.AppSettings["LicenseGatewayUrl"] ?? "http://127.0.0.1:22380/gateway/";

        public CallResult GetRelevantTickets(string context, out JsonGetTicketsByContext result)
        {
            return this.Call("GetTicketsByContext", new JsonRequest { Context = context }, out result);
        }

        public CallResult GetTicketInformation(string ticketNo, out JsonGetTicketInformation result)
        {
            return this.Call("GetTicketInformation", new JsonRequest { TicketNo = ticketNo }, out result);
        }

        public CallResult GetTicketInformation(string[] ticketNos, out JsonGetTicketsInformation result)
        {
            return this.Call("GetTicketsInformation", new JsonRequest { TicketNos = ticketNos }, out result);
        }

        public CallResult GetContextInformation(string context, out JsonGetContextInformation result)
        {
            return this.Call("GetContextInformation", new JsonRequest { Context = context }, out result);
        }

        public CallResult GetTicketForIdTornetec(string context, out JsonGetTicketForIdTornetec result)
        {
            return this.Call("GetTicketForIdTornetec", new JsonRequest { Context = context }, out result);
        }

        public CallResult ActivateTicket(string ticketNo, string context, out JsonActivateTicket result)
        {
            return this.Call("ActivateTicket", new JsonRequest { TicketNo = ticketNo, Context = context }, out result);
        }

        public CallResult PerformDongleMigrationStep(string contextDongle2, string contextDongle3, out JsonPerformDongleMigration result)
        {
            return this.Call("PerformDongleMigration", new JsonRequest { Context = contextDongle2, Context2 = contextDongle3 }, out result);
        }

        private CallResult Call<T>(string method, JsonRequest request, out T result) where T : JsonResponse
        {
            result = null;
            string answer;
            try
            {
                var webRequest = (HttpWebRequest)WebRequest.Create(this.gatewayUrl + method);
                webRequest.Method = "POST";
                webRequest.ContentType = "application/json";
                using (Stream stream = webRequest.GetRequestStream())
                {
                    new DataContractJsonSerializer(typeof(JsonRequest)).WriteObject(stream, request);
                }

                using (var response = webRequest.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    answer = reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                SessionManagerLogging.WriteExceptionLogEntry(typeof(JsonCall), false, ex, method);
                return new CallResult(CallResultType.InterfaceError, "The licence gateway could not be reached.", ex);
            }

            try
            {
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(answer)))
                {
                    result = (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
                }
            }
            catch (Exception ex)
            {
                return new CallResult(CallResultType.ResponseFormatError, "The licence gateway answered in an unknown format.", ex);
            }

            if (result.ReturnMessage != null && result.ReturnMessage.ReturnCode != 0)
            {
                return new CallResult(CallResultType.InterfaceError, result.ReturnMessage.GenerateMessageString());
            }

            return new CallResult(CallResultType.Ok);
        }
    }

    [DataContract]
    public class JsonRequest
    {
        [DataMember(EmitDefaultValue = false)] public string Context { get; set; }
        [DataMember(EmitDefaultValue = false)] public string Context2 { get; set; }
        [DataMember(EmitDefaultValue = false)] public string TicketNo { get; set; }
        [DataMember(EmitDefaultValue = false)] public string[] TicketNos { get; set; }
    }

    [DataContract]
    public class JsonReturnMessage
    {
        [DataMember] public int ReturnCode { get; set; }
        [DataMember] public string Message { get; set; }

        public string GenerateMessageString()
        {
            return $"{this.ReturnCode}: {this.Message}";
        }
    }

    [DataContract]
    public abstract class JsonResponse
    {
        [DataMember] public JsonReturnMessage ReturnMessage { get; set; }
    }

    [DataContract]
    public class JsonGetTicketsByContext : JsonResponse
    {
        [DataMember] public Data Result { get; set; }

        [DataContract]
        public class Data
        {
            [DataMember] public string SerialNo { get; set; }
            [DataMember] public string[] TicketNos { get; set; }
        }
    }

    [DataContract]
    public class JsonGetTicketInformation : JsonResponse
    {
        [DataMember] public Data Result { get; set; }

        [DataContract]
        public class Data
        {
            [DataMember] public string TicketNo { get; set; }
            [DataMember] public bool ReturnAllowed { get; set; }
        }
    }

    [DataContract]
    public class JsonGetTicketsInformation : JsonResponse
    {
        [DataMember] public JsonGetTicketInformation[] Result { get; set; }
    }

    [DataContract]
    public class JsonGetContextInformation : JsonResponse
    {
        [DataMember] public Data Result { get; set; }

        [DataContract]
        public class Data
        {
            [DataMember] public string Serial { get; set; }
            [DataMember] public uint FirmCode { get; set; }
            [DataMember] public uint CmActId { get; set; }
        }
    }

    [DataContract]
    public class JsonGetTicketForIdTornetec : JsonResponse
    {
        [DataMember] public Data Result { get; set; }

        [DataContract]
        public class Data
        {
            [DataMember] public string TicketNo { get; set; }
        }
    }

    [DataContract]
    public class JsonActivateTicket : JsonResponse
    {
        [DataMember] public Data Result { get; set; }

        [DataContract]
        public class Data
        {
            [DataMember] public string UpdateContext { get; set; }
        }
    }

    [DataContract]
    public class JsonPerformDongleMigration : JsonResponse
    {
        [DataMember] public Data Result { get; set; }

        [DataContract]
        public class Data
        {
            [DataMember] public System.Collections.Generic.List<ContainerUpdate> ContainerUpdates { get; set; }
        }

        [DataContract]
        public class ContainerUpdate
        {
            [DataMember] public string SerialNo { get; set; }
            [DataMember] public string UpdateContext { get; set; }
            [DataMember] public int OrderIndex { get; set; }
        }
    }
}
