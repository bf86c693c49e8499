/*
 * Holds the delivery API token and base URL; both can be changed after creation.
 */
namespace PridaRel.Models
{
    public interface INorvimexClientConfig
    {
        string AccessToken { get; set; }

        string ApiUrl { get; set; }
    }
}
