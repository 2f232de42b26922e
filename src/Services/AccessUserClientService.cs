/*
 * Sends login credentials to the web API and turns the response into a user record or null. The
 * HttpClient base address comes from the ISSAME_API_URL environment variable, or a fixed address
 * when it is unset, and is read once per service instance.
 */
using IsSame.MAUI.Models;
using System.Net;
using System.Net.Http.Json;

namespace IsSame.MAUI.Services
{
    public class AccessUserClientService
    {
        private readonly HttpClient _apiClient;

        public AccessUserClientService()
        {
            _apiClient = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("ISSAME_API_URL") ?? "https://api.example:1443/") };
        }

        /// <summary>
        /// Returns the parsed user on success and null on 404; any other status, an empty body or a
        /// network error is written to the console and also yields null, so callers see every
        /// failure as null.
        /// </summary>
        public async Task<LoginData?> LoginAsync(LoginData loginData)
        {
            try
            {
                var response = await _apiClient.PostAsJsonAsync("api/AccessUsers/Login", loginData);

                if (response.IsSuccessStatusCode)
                {
                    var user = await response.Content.ReadFromJsonAsync<LoginData>();
                    if (user != null)
                    {
                        return user;
                    }
                    else
                    {
                        throw new Exception("Failed to parse user data.");
                    }
                }
                else if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                else
                {
                    var content = await response.Content.ReadAsStringAsync();
                    throw new Exception("Login failed: " + response.ReasonPhrase + ", " + content);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return null;
        }
    }
}
