/*
 * Pulls a readable message out of a failed connect response's error fields.
 */
using System.Linq;
using System.Collections.Generic;
using PridaRel.Models;

namespace PridaRel.Extensions
{
    public static class ConnectDataExtensions
    {
        public static string TryGetError(this ConnectResponseData response)
        {
            if (response == null)
            {
                return null;
            }

            // Picks the first field that is set, in the order terminal, registration token, base,
            // and returns its Message. If that entry has no message, the result is null even when
            // a later field has one.
            return new List<Error>
            {
                response.Terminal,
                response.RegistrationToken,
                response.Base
            }.FirstOrDefault(item => item != null)?.Message;
        }
    }
}
