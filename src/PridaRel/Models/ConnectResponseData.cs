/*
 * Connect response: it holds credentials on success, or per-field errors on failure. TryGetError
 * checks those errors in the order terminal, registration token, then base.
 */
using Newtonsoft.Json;

namespace PridaRel.Models
{
    public class ConnectResponseData
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
        
        [JsonProperty("api_url")]
        public string ApiUrl { get; set; }

        [JsonProperty("terminal")]
        public Terminal Terminal { get; set; }

        [JsonProperty("base")]
        public Base Base { get; set; }

        [JsonProperty("registration_token")]
        public RegistrationToken RegistrationToken { get; set; }
    }
}
