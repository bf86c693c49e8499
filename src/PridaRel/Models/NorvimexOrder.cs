/*
 * A delivery order as returned by the order endpoint. DeliveryClient reads only CheckinId from it,
 * so the other fields matter only if they stop it from deserializing.
 */
using PridaRel.Enums;
using Newtonsoft.Json;
using System;

namespace PridaRel.Models
{
    public class NorvimexOrder
    {
        [JsonProperty("id")] public int Id { get; set; }
        [JsonProperty("iiko_id")] public string IikoId { get; set; }
        [JsonProperty("checked_in")] public bool CheckedIn { get; set; }		
        /// <summary>
        /// It is nullable, so an order without a check-in id yields null.
        /// </summary>
        [JsonProperty("checkin_id")] public int? CheckinId { get; set; }
        /// <summary>
        /// Unlike CheckinId it is not nullable, so it cannot represent a missing check-in time.
        /// </summary>
        [JsonProperty("checked_in_at")] public DateTime CheckedInAt { get; set; }
        /// <summary>
        /// Kept as a raw string rather than the CheckinStatus enum.
        /// </summary>
        [JsonProperty("checkin_status")] public string CheckinStatus { get; set; }
        [JsonProperty("checkin_service")] public CheckinService CheckinService { get; set; }
        [JsonProperty("checkin_payload")] public object CheckinPayload { get; set; }
    }
}
