// Stand-in for the licence gateway client (torneTec.SessionManager.Licensing.Gateway, not in this code
// base), the web service client of the maker's licence server. No licence server can be reached from
// here: every call answers InterfaceError ("cannot connect"), the refusal its callers (038, 047) handle,
// and gives no answer object. The response types are the data its callers read.
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace torneTec.SessionManager.Licensing.Gateway
{
    /// <summary>
    /// Calls of the licence gateway web service; the licence server cannot be reached, so each call
    /// is refused.
    /// </summary>
    public class JsonCall
    {
        public CallResult GetRelevantTickets(string context, out JsonGetTicketsByContext result)
        {
            return this.Call(out result);
        }

        public CallResult GetTicketInformation(string ticketNo, out JsonGetTicketInformation result)
        {
            return this.Call(out result);
        }

        public CallResult GetTicketInformation(string[] ticketNos, out JsonGetTicketsInformation result)
        {
            return this.Call(out result);
        }

        public CallResult GetTicketGroupInformation(string ticketGroupNo, out JsonGetTicketsInformation result)
        {
            return this.Call(out result);
        }

        public CallResult GetContextInformation(string context, out JsonGetContextInformation result)
        {
            return this.Call(out result);
        }

        public CallResult GetTicketForIdTornetec(string context, out JsonGetTicketForIdTornetec result)
        {
            return this.Call(out result);
        }

        public CallResult ActivateTicket(string ticketNo, string context, out JsonActivateTicket result)
        {
            return this.Call(out result);
        }

        public CallResult DeactivateTickets(string[] ticketNos, string context, out JsonActivateTicket result)
        {
            return this.Call(out result);
        }

        public CallResult PerformDongleMigrationStep(string contextDongle2, string contextDongle3, out JsonPerformDongleMigration result)
        {
            return this.Call(out result);
        }

        public CallResult GetServiceStatus(out JsonGetServiceStatus result)
        {
            return this.Call(out result);
        }

        public CallResult MigrateToUfc(string nonUfcContext, string ufcContext, out JsonMigrateToUfc result)
        {
            return this.Call(out result);
        }

        public CallResult ConfirmLicenseUpdate(string context, string activationIds, out JsonConfirmLicenseUpdate result)
        {
            return this.Call(out result);
        }

        public CallResult GetLicenseUpdateAgain(string ticketNo, string serialNo, out JsonGetLicenseUpdateAgain result)
        {
            return this.Call(out result);
        }

        public CallResult GetLegacyInstallationFiles(System.Collections.Generic.List<uint> productCodes, string release, out JsonGetLegacyInstallationFiles result)
        {
            return this.Call(out result);
        }

        public CallResult GetInvalidationStatus(string wibuKeyContext, out JsonGetInvalidationStatus result)
        {
            return this.Call(out result);
        }

        public CallResult GetDummyWibuKeyEntry(string wibuKeyContext, out JsonGetWibuKeyUpdateContext result)
        {
            return this.Call(out result);
        }

        public CallResult ConfirmWibuKeyInvalidation(string wibuKeyContext, out JsonConfirmWibuKeyInvalidation result)
        {
            return this.Call(out result);
        }

        public CallResult GetInvalidatedWibuKeyContext(string wibuKeyContext, out JsonGetWibuKeyUpdateContext result)
        {
            return this.Call(out result);
        }

        private CallResult Call<T>(out T result) where T : JsonResponse
        {
            result = null;
            return new CallResult(CallResultType.InterfaceError, "The licence gateway could not be reached.");
        }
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
