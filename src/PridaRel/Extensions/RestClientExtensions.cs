/*
 * Wraps RestSharp's synchronous Execute so each call is logged through Serilog once it ends,
 * whether it returned or threw. Both overloads check their arguments, run the request, and in a
 * finally block pass the request and the response, or a built error response, to one private
 * logging routine. Exceptions from the request itself are rethrown unchanged.
 */
using Serilog;
using System;
using System.Linq;
using RestSharp;

namespace PridaRel.Extensions
{
	internal static class RestClientExtensions
    {
        /// <summary>
        /// Chooses the log level from the outcome: a null, errored or unsuccessful response logs as
        /// Error, anything else as Information.
        /// </summary>
        private static void ExecuteToLog(RestClient client, RestRequest request, RestResponse response, ILogger logger)
        {
            try
            {
                // Only form/query parameters and headers are captured, and any Authorization
                // header value is replaced by "***", so the bearer token never reaches the log.
                var requestInfo = new
                {
                    request.Resource,
                    Parameters = request.Parameters?.Where(i => i.Type == ParameterType.GetOrPost).ToDictionary(item => item.Name, item => item.Value),
                    Headers = request.Parameters?.Where(i => i.Type == ParameterType.HttpHeader).ToDictionary(item => item.Name, item => string.Equals(item.Name, "Authorization", StringComparison.OrdinalIgnoreCase) ? "***" : item.Value)
                };

                var responseInfo = new
                {
                    response?.StatusCode, 
                    response?.Content, 
                    response?.ErrorMessage, 
                    response?.ResponseUri
                };

                // {@Request} and {@Response} use Serilog destructuring, so the anonymous objects
                // are stored as structured properties.
                if (response == null)
                {
                    logger?.Error("{Method} {PathAndQuery} не выполнен.", request.Method, client.BuildUri(request).PathAndQuery);
                }
                else if (response.ErrorException != null || !response.IsSuccessful)
                {
                    logger?.Error(response.ErrorException, "{Method} {PathAndQuery} не выполнен.\n{@Request}\n{@Response}", request.Method, client.BuildUri(request).PathAndQuery, requestInfo, responseInfo);
                }
                else
                {
                    // ErrorException is null on this branch; it is passed only to match the error
                    // call's shape.
                    logger?.Information(response.ErrorException, "{Method} {PathAndQuery}\n{@Request}\n{@Response}", request.Method, client.BuildUri(request).PathAndQuery, requestInfo, responseInfo);
                }
            }
            catch (Exception exception)
            {
                // Failures while building the entry, such as BuildUri throwing, stay here;
                // escaping the finally block would replace the request's own result or exception.
                logger?.Error(exception, exception.Message);
            }            
        }

        /// <summary>
        /// Null arguments throw before execution, so they leave no log entry.
        /// </summary>
        public static RestResponse<T> Execute<T>(this RestClient client, RestRequest request, ILogger logger)
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            if(request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            RestResponse<T> response = null;

            try
            {
                // Assigning inside the return keeps the response visible to the finally block.
                return response = client.Execute<T>(request);
            }
            catch (Exception exception)
            {
                // This response exists only so the log shows the exception; it is never returned,
                // because throw rethrows the original with its stack trace.
                response = new RestResponse<T>
                {
                    ErrorException = exception,
                    ErrorMessage = exception.Message
                };

                throw;
            }
            finally
            {
                ExecuteToLog(client, request, response, logger);
            }
        }

        /// <summary>
        /// Non-generic twin of the method above, for responses without a typed body; it has the
        /// same checks, logging and rethrow.
        /// </summary>
        public static RestResponse Execute(this RestClient client, RestRequest request, ILogger logger)
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            RestResponse response = null;

            try
            {
                return response = client.Execute(request);
            }
            catch (Exception exception)
            {
                response = new RestResponse
                {
                    ErrorException = exception,
                    ErrorMessage = exception.Message
                };
                
                throw;
            }
            finally
            {
                ExecuteToLog(client, request, response, logger);
            }
        }
    }
}
