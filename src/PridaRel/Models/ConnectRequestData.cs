/*
 * Registration request body, serialized as registration_token and terminal_id. The terminal field
 * carries the terminal group id.
 */
using Newtonsoft.Json;

namespace PridaRel.Models
{
    public class ConnectRequestData
    {
        [JsonProperty("registration_token")]
        public string RegistrationToken { get; set; }
        
        [JsonProperty("terminal_id")]
        public string TerminalId { get; set; }
    }
}
