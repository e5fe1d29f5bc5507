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

        public CallResult GetTicketGroupInformation(string ticketGroupNo, out JsonGetTicketsInformation result)
        {
            return this.Call("GetTicketGroupInformation", new JsonRequest { TicketNo = ticketGroupNo }, out result);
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

        public CallResult DeactivateTickets(string[] ticketNos, string context, out JsonActivateTicket result)
        {
            return this.Call("DeactivateTickets", new JsonRequest { TicketNos = ticketNos, Context = context }, out result);
        }

        public CallResult PerformDongleMigrationStep(string contextDongle2, string contextDongle3, out JsonPerformDongleMigration result)
        {
            return this.Call("PerformDongleMigration", new JsonRequest { Context = contextDongle2, Context2 = contextDongle3 }, out result);
        }

        public CallResult GetServiceStatus(out JsonGetServiceStatus result)
        {
            return this.Call("GetServiceStatus", new JsonRequest(), out result);
        }

        public CallResult MigrateToUfc(string nonUfcContext, string ufcContext, out JsonMigrateToUfc result)
        {
            return this.Call("MigrateToUfc", new JsonRequest { Context = nonUfcContext, Context2 = ufcContext }, out result);
        }

        public CallResult ConfirmLicenseUpdate(string context, string activationIds, out JsonConfirmLicenseUpdate result)
        {
            return this.Call("ConfirmLicenseUpdate", new JsonRequest { Context = context, ActivationIds = activationIds }, out result);
        }

        public CallResult GetLicenseUpdateAgain(string ticketNo, string serialNo, out JsonGetLicenseUpdateAgain result)
        {
            return this.Call("GetLicenseUpdateAgain", new JsonRequest { TicketNo = ticketNo, SerialNo = serialNo }, out result);
        }

        public CallResult GetLegacyInstallationFiles(System.Collections.Generic.List<uint> productCodes, string release, out JsonGetLegacyInstallationFiles result)
        {
            return this.Call("GetLegacyInstallationFiles", new JsonRequest { ProductCodes = productCodes?.ToArray(), Release = release }, out result);
        }

        public CallResult GetInvalidationStatus(string wibuKeyContext, out JsonGetInvalidationStatus result)
        {
            return this.Call("GetInvalidationStatus", new JsonRequest { Context = wibuKeyContext }, out result);
        }

        public CallResult GetDummyWibuKeyEntry(string wibuKeyContext, out JsonGetWibuKeyUpdateContext result)
        {
            return this.Call("GetDummyWibuKeyEntry", new JsonRequest { Context = wibuKeyContext }, out result);
        }

        public CallResult ConfirmWibuKeyInvalidation(string wibuKeyContext, out JsonConfirmWibuKeyInvalidation result)
        {
            return this.Call("ConfirmWibuKeyInvalidation", new JsonRequest { Context = wibuKeyContext }, out result);
        }

        public CallResult GetInvalidatedWibuKeyContext(string wibuKeyContext, out JsonGetWibuKeyUpdateContext result)
        {
            return this.Call("GetInvalidatedWibuKeyContext", new JsonRequest { Context = wibuKeyContext }, out result);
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
        [DataMember(EmitDefaultValue = false)] public string ActivationIds { get; set; }
        [DataMember(EmitDefaultValue = false)] public string SerialNo { get; set; }
        [DataMember(EmitDefaultValue = false)] public uint[] ProductCodes { get; set; }
        [DataMember(EmitDefaultValue = false)] public string Release { get; set; }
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
        [DataMember] public JsonGetTicketInformationResult Result { get; set; }

        [DataContract]
        public class JsonGetTicketInformationResult
        {
            [DataMember] public string TicketNo { get; set; }
            [DataMember] public bool ReturnAllowed { get; set; }
            /// <summary>Serial of the container the ticket is activated on now (empty when none).</summary>
            [DataMember] public string CurrentSerialNo { get; set; }
            /// <summary>Serial of the container of the latest transfer of the ticket.</summary>
            [DataMember] public string LatestTransferSerialNo { get; set; }
            /// <summary>Name of a ConfirmationState value, e.g. "ReceiptRequired".</summary>
            [DataMember] public string ConfirmationState { get; set; }
            [DataMember] public JsonTicketLicense[] Licenses { get; set; }

            [DataContract]
            public class JsonTicketLicense
            {
                [DataMember] public string LicenseId { get; set; }
                [DataMember] public uint? ProductCode { get; set; }
                [DataMember] public string ProductName { get; set; }
                [DataMember] public bool IsMainLicense { get; set; }
                [DataMember] public bool CanBeActivated { get; set; }
            }
        }

        /// <summary>
        /// Writes the ticket information as JSON to the file.
        /// </summary>
        public static void Save(JsonGetTicketInformation ticketInformation, string filePath)
        {
            using (FileStream stream = File.Create(filePath))
            {
                new DataContractJsonSerializer(typeof(JsonGetTicketInformation)).WriteObject(stream, ticketInformation);
            }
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

    [DataContract]
    public class JsonGetServiceStatus : JsonResponse
    {
        [DataMember] public Data Result { get; set; }

        [DataContract]
        public class Data
        {
            [DataMember] public bool WibuBoxInvalidationService { get; set; }
            [DataMember] public bool ActivationNoService { get; set; }
            [DataMember] public bool TicketService { get; set; }
            [DataMember] public bool torneTecLicenseGateway { get; set; }
        }
    }

    [DataContract]
    public class JsonMigrateToUfc : JsonResponse
    {
        [DataMember] public Data Result { get; set; }

        [DataContract]
        public class Data
        {
            [DataMember] public string TicketNo { get; set; }
        }
    }

    [DataContract]
    public class JsonConfirmLicenseUpdate : JsonResponse
    {
    }

    [DataContract]
    public class JsonGetLicenseUpdateAgain : JsonResponse
    {
        [DataMember] public JsonActivateTicket.Data Result { get; set; }
    }

    [DataContract]
    public class JsonGetLegacyInstallationFiles : JsonResponse
    {
        [DataMember] public Data Result { get; set; }

        [DataContract]
        public class Data
        {
            /// <summary>Content of keys.dsp.</summary>
            [DataMember] public string KeysDecoded { get; set; }
            /// <summary>Content of license.dsp.</summary>
            [DataMember] public string LicenseDecoded { get; set; }
        }
    }

    [DataContract]
    public class JsonGetInvalidationStatus : JsonResponse
    {
        [DataMember] public Data Result { get; set; }

        [DataContract]
        public class Data
        {
            [DataMember] public bool CanInvalidate { get; set; }
        }
    }

    [DataContract]
    public class JsonGetWibuKeyUpdateContext : JsonResponse
    {
        [DataMember] public JsonActivateTicket.Data Result { get; set; }
    }

    [DataContract]
    public class JsonConfirmWibuKeyInvalidation : JsonResponse
    {
    }
}
