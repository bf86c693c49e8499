/*
 * One error object from the connect service, mapped from snake_case JSON keys. Options is a plain
 * object, so any JSON shape deserializes into it.
 */
using Newtonsoft.Json;

namespace PridaRel.Models
{
    public class Error
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("key")]
        public string Key { get; set; }
        
        [JsonProperty("message")]
        public string Message { get; set; }
        
        [JsonProperty("options")]
        public object Options { get; set; }

        [JsonProperty("attribute")]
        public string Attribute { get; set; }
    }
}
