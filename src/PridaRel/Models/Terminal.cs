/*
 * Error entry for the response's terminal field; it adds nothing to Error.
 */
namespace PridaRel.Models
{
    public class Terminal : Error
    {
    }
}
