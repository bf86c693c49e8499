/*
 * Mutable holder for the delivery API token and base URL.
 */
namespace PridaRel.Models
{
    public class NorvimexClientConfig : INorvimexClientConfig
    {
        public string AccessToken { get; set; }
        public string ApiUrl { get; set; }
    }
}
