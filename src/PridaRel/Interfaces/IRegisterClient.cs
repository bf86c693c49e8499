/*
 * Contract for registering a terminal and getting connect credentials back in the response.
 */
using PridaRel.Models;
using RestSharp;

namespace PridaRel.Interfaces
{
    public interface IRegisterClient
    {
        RestResponse<ConnectResponseData> Connect(string registrationToken, string terminalGroupId);
    }
}
