/*
 * Fetches a delivery order by id and returns its check-in id. Every exception inside the lookup is
 * logged and turned into null, so callers cannot tell a failed call from an order that has no
 * check-in id.
 */
using PridaRel.Base;
using PridaRel.Extensions;
using PridaRel.Interfaces;
using PridaRel.Models;
using RestSharp;
using Serilog;
using System;

namespace PridaRel.Clients
{
    public class DeliveryClient : DeliveryClientBase, IDeliveryClient
    {
        /// <summary>
        /// The id is inserted as given; a Guid arrives in its default hyphenated string form.
        /// </summary>
        private readonly string OrderRoute = "/orders/{0}";

        public DeliveryClient(INorvimexClientConfig norvimexClientConfig) : base(norvimexClientConfig)
        {
        }

        public int? GetDeliveryCalcId(Guid deliveryOrderId)
        {
            return GetDeliveryCalcId(deliveryOrderId.ToString());
        }

        public int? GetDeliveryCalcId(string deliveryOrderId)
        {
            try
            {
                var request = new RestRequest
                {
                    Resource = string.Format(OrderRoute, deliveryOrderId),
                    Method = Method.Get
                };

                // This is the logging Execute extension, using the global Serilog logger; it
                // rethrows transport exceptions into the catch below.
                var response = this.RestClient.Execute<NorvimexOrder>(request, logger: Log.Logger);

                // If the body did not deserialize, Data is null and this line throws, which the
                // catch turns into a null result.
                return response.Data.CheckinId;
            }
            catch (Exception exception)
            {
                Log.Error(exception, exception.Message);
                return null;
            }
        }
    }
}
