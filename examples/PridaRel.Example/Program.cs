/*
 * Registers a terminal, printing the raw reply and exiting with 1 if no access token comes back;
 * otherwise it prints the API URL and, for each argument after the third, the check-in id that the
 * delivery client finds.
 */
using PridaRel.Clients;
using PridaRel.Models;
using Serilog;
using System;

namespace PridaRel.Example
{
    public static class Program
    {
        // dotnet run -- <connect url> <registration token> <terminal id> <order id>...
        public static int Main(string[] args)
        {
            Log.Logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();

            var response = new RegisterClient(Log.Logger, args[0]).Connect(args[1], args[2]);
            if (response.Data?.AccessToken == null)
            {
                Console.WriteLine(response.Content);
                return 1;
            }

            Console.WriteLine($"api_url: {response.Data.ApiUrl}");
            var deliveryClient = new DeliveryClient(new NorvimexClientConfig { AccessToken = response.Data.AccessToken, ApiUrl = response.Data.ApiUrl });
            for (int i = 3; i < args.Length; i++)
            {
                // An argument in GUID form takes the Guid overload and anything else, such as "2",
                // the string overload; a null result prints as "none".
                int? checkinId = Guid.TryParse(args[i], out Guid orderId) ? deliveryClient.GetDeliveryCalcId(orderId) : deliveryClient.GetDeliveryCalcId(args[i]);
                Console.WriteLine($"{args[i]}: {checkinId?.ToString() ?? "none"}");
            }

            return 0;
        }
    }
}
