/*
 * Gives the registration client a logger and a RestSharp client pointed at the connect URL, with
 * Newtonsoft JSON and no authenticator attached.
 */
using RestSharp;
using Serilog;
using RestSharp.Serializers.NewtonsoftJson;

namespace PridaRel.Base
{
    public abstract class RegisterClientBase
    {
        public ILogger Logger { get; set; }
        public RestClient RestClient { get; set; }

        protected RegisterClientBase(ILogger logger, string connectUrl)
        {
            this.Logger = logger;

            this.RestClient = new RestClient(connectUrl)
                .UseNewtonsoftJson();
        }
    }
}
