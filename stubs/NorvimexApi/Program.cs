// Stand-in for the Norvimex API server, which can't be had here: it registers terminals
// and answers order look-ups from the registration tokens and orders of a JSON data file.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace NorvimexApi
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Create(args).Run();
        }

        public static WebApplication Create(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var data = JsonNode.Parse(File.ReadAllText(app.Configuration["data"]));
            var accessTokens = new ConcurrentDictionary<string, string>();

            app.MapPost("/connect", (HttpRequest request, JsonObject body) =>
            {
                var errors = new JsonObject();
                var terminalId = (string)body["terminal_id"];
                var registrationToken = (string)body["registration_token"];
                if (string.IsNullOrWhiteSpace(terminalId))
                {
                    errors["terminal"] = Error("blank", "terminal_id", "Terminal id is blank");
                }

                if (!data["registration_tokens"].AsArray().Any(token => (string)token == registrationToken))
                {
                    errors["registration_token"] = Error("invalid", "registration_token", "Registration token is invalid");
                }

                if (errors.Count > 0)
                {
                    return Results.Json(errors, statusCode: StatusCodes.Status422UnprocessableEntity);
                }

                var accessToken = Guid.NewGuid().ToString("N");
                accessTokens[accessToken] = terminalId;
                return Results.Json(new JsonObject
                {
                    ["access_token"] = accessToken,
                    ["api_url"] = $"{request.Scheme}://{request.Host}/api"
                });
            });

            app.MapGet("/api/orders/{id}", (HttpRequest request, string id) =>
            {
                var authorization = request.Headers.Authorization.ToString();
                if (!authorization.StartsWith("Bearer ") || !accessTokens.ContainsKey(authorization.Substring("Bearer ".Length)))
                {
                    return Results.Json(new JsonObject { ["base"] = Error("unauthorized", "access_token", "Access token is invalid") }, statusCode: StatusCodes.Status401Unauthorized);
                }

                var order = data["orders"].AsArray().FirstOrDefault(item => item["iiko_id"]?.ToString() == id || item["id"]?.ToString() == id);
                if (order == null)
                {
                    return Results.Json(new JsonObject { ["base"] = Error("not_found", "order", "Order not found") }, statusCode: StatusCodes.Status404NotFound);
                }

                return Results.Json(order);
            });

            return app;
        }

        private static JsonObject Error(string type, string key, string message)
        {
            return new JsonObject { ["type"] = type, ["key"] = key, ["message"] = message };
        }
    }
}
