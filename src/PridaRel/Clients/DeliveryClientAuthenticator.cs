/*
 * Adds a bearer Authorization header to each delivery API request. The token is read from the
 * shared config at request time, so a token set after the client was built is still sent.
 */
using PridaRel.Models;
using RestSharp;
using RestSharp.Authenticators;
using Serilog;
using System;
using System.Threading.Tasks;

namespace PridaRel.Clients
{
    public class DeliveryClientAuthenticator : IAuthenticator
    {
        private readonly INorvimexClientConfig NorvimexClientConfig;
        
        private const string AccessTokenHeaderKey = "Authorization";

        public DeliveryClientAuthenticator(INorvimexClientConfig config)
        {
            this.NorvimexClientConfig = config;
        }
        
        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            try
            {
                // An empty or whitespace token fails the request instead of sending a bare "Bearer
                // " header.
                if (string.IsNullOrWhiteSpace(this.NorvimexClientConfig.AccessToken))
                {
                    throw new UnauthorizedAccessException("Авторизационный токен пустой");
                }

                request.AddHeader(AccessTokenHeaderKey, $"Bearer {this.NorvimexClientConfig.AccessToken}");

                return default;
            }
            catch (Exception exception)
            {
                Log.Error(exception, exception.Message);
                // The exception is returned as a faulted ValueTask rather than thrown, so the
                // failure reaches RestSharp when it awaits authentication.
                return new ValueTask(Task.FromException(exception));
            }
        }
    }
}
