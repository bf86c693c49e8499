/*
 * Check-in states mapped to snake_case JSON strings, so InProgress serializes as "in_progress".
 * The order model stores its status as a plain string, not as this enum.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace PridaRel.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CheckinStatus
    {
        [EnumMember(Value = "no_sync")] NoSync,
        [EnumMember(Value = "in_progress")] InProgress,
        [EnumMember(Value = "success")] Success,
        [EnumMember(Value = "error")] Error,
    }
}
