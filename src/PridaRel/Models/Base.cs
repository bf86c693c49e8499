/*
 * Error entry for the response's "base" field; it adds nothing to Error.
 */
namespace PridaRel.Models
{
    public class Base : Error
    {
    }
}
