/*
 * Lists the services an order's check-in can go through; used as a property of the order model.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PridaRel.Enums
{
    public enum CheckinService
    {
        Iiko,
        SailPlay
    }
}
