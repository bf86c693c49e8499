/*
 * Contract for looking up an order's check-in id; null means no id was obtained.
 */
using PridaRel.Models;
using System;

namespace PridaRel.Interfaces
{
    public interface IDeliveryClient
    {
        int? GetDeliveryCalcId(Guid deliveryOrderId);

        int? GetDeliveryCalcId(string deliveryOrderId);
    }
}
