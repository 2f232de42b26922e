/*
 * Describes one scan record posted to the scan history endpoint: who scanned, which codes and lot,
 * and when.
 */
namespace IsSame.MAUI.Models
{
    public class ScanData
    {
        public string? UserId { get; set; }

        public string? IngredientCode { get; set; }

        public string? LotNumber { get; set; }

        public string? IngredientCodeTarget { get; set; }

        public DateTime ScanDate { get; set; }
    }
}
