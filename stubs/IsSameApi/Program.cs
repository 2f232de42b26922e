// Stand-in for the app's web API: the login and scan history calls, on a users file and a file of scan records.
using System.Text.Json;

IsSameApi.Api.Create(args).Run();

namespace IsSameApi
{
    public static class Api
    {
        /// <summary>
        /// Builds the server; the setting ScanFile names the file that scan records are appended to.
        /// </summary>
        public static WebApplication Create(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var users = JsonSerializer.Deserialize<User[]>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "users.json")))!;
            var scanFile = app.Configuration["ScanFile"] ?? "scan-histories.jsonl";

            app.MapPost("api/AccessUsers/Login", (User login) =>
                users.FirstOrDefault(user => user.UserId == login.UserId && user.Password == login.Password) is User user
                    ? Results.Ok(new { user.UserId })
                    : Results.NotFound());

            app.MapPost("api/ScanHistories", (ScanData scan) =>
            {
                var line = JsonSerializer.Serialize(scan);
                File.AppendAllText(scanFile, line + Environment.NewLine);
                Console.WriteLine($"stored: {line}");
                return Results.Created();
            });

            return app;
        }
    }

    public record User(string? UserId, string? Password);

    public record ScanData(string? UserId, string? IngredientCode, string? LotNumber, string? IngredientCodeTarget, DateTime ScanDate);
}
