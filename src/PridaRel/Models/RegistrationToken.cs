/*
 * Error entry for the response's registration_token field; it adds nothing to Error.
 */
namespace PridaRel.Models
{
    public class RegistrationToken : Error
    {
    }
}
