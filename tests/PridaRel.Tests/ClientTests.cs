/*
 * Integration tests that run the Norvimex stub in-process on a local port with a temporary data
 * file, drive RegisterClient and DeliveryClient against it, and inspect log events captured by the
 * class itself acting as a Serilog sink. xUnit builds a new instance for each test, so each test
 * gets its own stub, data file, issued tokens and log list, and Dispose tears them down. The data
 * holds one registration token and three orders: 1 is found by iiko_id with check-in 101, 2 by id
 * with check-in 202, and 3 has a null check-in.
 */
using Microsoft.AspNetCore.Builder;
using PridaRel.Clients;
using PridaRel.Models;
using RestSharp;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace PridaRel.Tests
{
    public class ClientTests : IDisposable, ILogEventSink
    {
        private const string RegistrationToken = "test-registration-token";
        private const string IikoId = "6f9619ff-8b86-4011-b42d-00c04fc964ff";

        /// <summary>
        /// GetTempFileName creates the file at once; the constructor overwrites it and Dispose
        /// deletes it.
        /// </summary>
        private readonly string DataPath = Path.GetTempFileName();
        private readonly List<LogEvent> LogEvents = new List<LogEvent>();
        private readonly WebApplication Stub;
        private readonly string StubUrl;

        public ClientTests()
        {
            File.WriteAllText(this.DataPath, "{\"registration_tokens\": [\"" + RegistrationToken + "\"], \"orders\": ["
                + "{\"id\": 1, \"iiko_id\": \"" + IikoId + "\", \"checkin_id\": 101}, {\"id\": 2, \"checkin_id\": 202}, {\"id\": 3, \"checkin_id\": null}]}");
            // Port 0 lets the OS choose a free port, and the real address is read from Urls only
            // after StartAsync has bound it.
            this.Stub = NorvimexApi.Program.Create(new[] { "--urls", "http://127.0.0.1:0", "--data", this.DataPath });
            this.Stub.StartAsync().Wait();
            this.StubUrl = this.Stub.Urls.First();
            // DeliveryClient is given no logger, yet the tests read its events from LogEvents, so
            // they rely on it logging through this static Serilog logger.
            Log.Logger = new LoggerConfiguration().WriteTo.Sink(this).CreateLogger();
        }

        void ILogEventSink.Emit(LogEvent logEvent)
        {
            this.LogEvents.Add(logEvent);
        }

        public void Dispose()
        {
            this.Stub.DisposeAsync().AsTask().Wait();
            File.Delete(this.DataPath);
        }

        private RestResponse<ConnectResponseData> Connect(string registrationToken, string terminalId)
        {
            return new RegisterClient(Log.Logger, this.StubUrl + "/connect").Connect(registrationToken, terminalId);
        }

        private DeliveryClient CreateDeliveryClient(ConnectResponseData data)
        {
            return new DeliveryClient(new NorvimexClientConfig { AccessToken = data.AccessToken, ApiUrl = data.ApiUrl });
        }

        [Fact]
        public void ConnectGivesAccessTokenAndApiUrl()
        {
            var response = this.Connect(RegistrationToken, "terminal-1");

            Assert.Null(response.ErrorException);
            Assert.False(string.IsNullOrEmpty(response.Data.AccessToken));
            Assert.Equal(this.StubUrl + "/api", response.Data.ApiUrl);
        }

        [Fact]
        public void ConnectErrorsSetErrorExceptionAndServerMessage()
        {
            var unknownToken = this.Connect("unknown", "terminal-1");
            Assert.NotNull(unknownToken.ErrorException);
            Assert.Equal("Registration token is invalid", unknownToken.Content);

            // Both fields are wrong here; the stub adds the terminal error first, and the test
            // expects that message as Content.
            Assert.Equal("Terminal id is blank", this.Connect("unknown", " ").Content);

            var nothingListening = new RegisterClient(Log.Logger, "http://127.0.0.1:1/connect").Connect(RegistrationToken, "terminal-1");
            Assert.NotNull(nothingListening.ErrorException);
            Assert.False(string.IsNullOrEmpty(nothingListening.Content));
        }

        [Fact]
        public void GetDeliveryCalcIdGivesCheckinId()
        {
            var deliveryClient = this.CreateDeliveryClient(this.Connect(RegistrationToken, "terminal-1").Data);

            Assert.Equal(101, deliveryClient.GetDeliveryCalcId(Guid.Parse(IikoId)));
            Assert.Equal(202, deliveryClient.GetDeliveryCalcId("2"));
            Assert.Null(deliveryClient.GetDeliveryCalcId("3"));
        }

        [Fact]
        public void GetDeliveryCalcIdErrorsGiveNull()
        {
            var noToken = new DeliveryClient(new NorvimexClientConfig { AccessToken = "", ApiUrl = this.StubUrl + "/api" });
            Assert.Null(noToken.GetDeliveryCalcId("2"));
            // The empty token fails the stub's Bearer check with 401, and the test expects null
            // and an UnauthorizedAccessException on the first logged event.
            Assert.IsType<UnauthorizedAccessException>(this.LogEvents.First().Exception);

            Assert.Null(this.CreateDeliveryClient(this.Connect(RegistrationToken, "terminal-1").Data).GetDeliveryCalcId("999"));
        }

        [Fact]
        public void GetDeliveryCalcIdLogHidesAccessToken()
        {
            var data = this.Connect(RegistrationToken, "terminal-1").Data;
            this.CreateDeliveryClient(data).GetDeliveryCalcId("2");

            var log = string.Join("\n", this.LogEvents.Select(logEvent => logEvent.RenderMessage()));
            // Expects the Authorization header to appear in the request log with *** in place of
            // the token.
            Assert.Contains("\"Authorization\": \"***\"", log);
            Assert.DoesNotContain(data.AccessToken, log);
        }
    }
}
