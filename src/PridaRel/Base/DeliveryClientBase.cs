/*
 * Gives delivery clients one RestSharp client, built once from the config, so every request a
 * subclass sends shares the same base URL and authentication.
 */
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using PridaRel.Clients;
using PridaRel.Models;

namespace PridaRel.Base
{
    public abstract class DeliveryClientBase
    {
        public RestClient RestClient { get; set; }

        protected DeliveryClientBase(INorvimexClientConfig norvimexClientConfig)
        {
            // The URL is read only here, but the authenticator keeps the config and reads the
            // token on every request.
            this.RestClient = new RestClient(norvimexClientConfig.ApiUrl)
            {
                Authenticator = new DeliveryClientAuthenticator(norvimexClientConfig)
            }
            .UseNewtonsoftJson();
        }
    }
}
