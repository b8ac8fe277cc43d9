/*
 * Fetches one company's detail by its ico and returns it as an XML string, turning any exception
 * into an Error element instead of throwing.
 */
using ElreNo.Extensions;
using FinstatApi;
using System;

namespace ElreNo
{
    public class FinstatClient
    {
        private const int Timeout = 60000;

        public string GetCompany(string ico, string apiUrl, string apiKey, string privateKey, string stationId, string stationName)
        {
            try
            {
                var client = new ApiClient(apiUrl, apiKey, privateKey, stationId, stationName, Timeout);
                var result = client.RequestDetail(ico, false).ToXml();
                return result.ToString();
            }
            catch (Exception ex)
            {
                // Escape replaces characters such as < and & so the message cannot break the
                // surrounding markup.
                return "<Error>" + System.Security.SecurityElement.Escape(ex.Message) + "</Error>";
            }
        }
    }

}
