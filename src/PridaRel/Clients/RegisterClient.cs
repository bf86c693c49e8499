/*
 * Registers a terminal by posting the registration token and terminal group id as JSON. The
 * response is returned as-is only when it carries both an access token and an API URL. Any other
 * outcome, including a thrown exception, is logged and returned as a built response whose Content
 * holds the error message, so callers inspect the response instead of catching.
 */
using PridaRel.Base;
using PridaRel.Extensions;
using PridaRel.Interfaces;
using PridaRel.Models;
using RestSharp;
using RestSharp.Serializers;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;
using System;

namespace PridaRel.Clients
{
    public class RegisterClient : RegisterClientBase, IRegisterClient
    {
        public RegisterClient(ILogger logger, string connectUrl) : base(logger, connectUrl)
        {
        }

        public RestResponse<ConnectResponseData> Connect(string registrationToken, string terminalGroupId)
        {
            try
            {
                // No resource is set, so the POST goes to the connect URL that was given to the
                // base class.
                var request = new RestRequest { Method = Method.Post };
                var requestData = new ConnectRequestData { RegistrationToken = registrationToken, TerminalId = terminalGroupId };
                request.AddJsonBody(requestData);

                RestResponse<ConnectResponseData> response = this.RestClient.Execute<ConnectResponseData>(request);

                // A missing token or URL counts as failure even when the HTTP status was
                // successful.
                if(response.Data?.AccessToken == null || response.Data?.ApiUrl == null)
                {
                    string error = response.Data.TryGetError();
                    // Message priority is the first structured error in the body, then the raw
                    // body, then RestSharp's own error message when the body is blank. TryGetError
                    // tolerates null Data.
                    throw new InvalidOperationException(error ?? ( string.IsNullOrWhiteSpace(response.Content) ? response.ErrorMessage : response.Content));
                }

                return response;
            }
            catch(Exception exception)
            {
                Logger.Error(exception, exception.Message);
                
                // This response has no status code or Data; only ErrorException and Content
                // describe the failure.
                return new RestResponse<ConnectResponseData>
                {
                    ErrorException = exception,
                    Content = exception.Message
                };
            }
        }
    }
}
