/*
 * Carries the user ID and password posted to and returned by login.
 */
namespace IsSame.MAUI.Models
{
    public class LoginData
    {
        public string? UserId { get; set; }

        public string? Password { get; set; }
    }
}
