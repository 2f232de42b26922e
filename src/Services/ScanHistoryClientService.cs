using IsSame.MAUI.Models;
using System.Net.Http.Json;

namespace IsSame.MAUI.Services
{
    public class ScanHistoryClientService
    {
        private readonly HttpClient _apiClient;

        public ScanHistoryClientService()
        {
            _apiClient = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("ISSAME_API_URL") ?? "https://api.example:1443/") };

        }

        /// <summary>
        /// Posts one scan record. Returns false on any failure, including a non-success status,
        /// after writing it to the console, so the caller can tell whether the record was stored.
        /// </summary>
        public async Task<bool> AddScanHistory(ScanData scanData)
        {
            try
            {
                var response = await _apiClient.PostAsJsonAsync("api/ScanHistories", scanData);

                if (!response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    throw new Exception("Failed to add scan history: " + response.ReasonPhrase + ", " + content);
                }

                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }
    }
}
