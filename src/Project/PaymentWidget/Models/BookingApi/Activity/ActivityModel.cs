/*
 * Activity on a booking order, with a nullable id, an optional start and end date, a title, a
 * description and a Delete flag.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Activity
{
    public class ActivityModel
    {
        public long? Id { get; set; }
        
        public System.DateTime? StartDate { get; set; }
        
        public System.DateTime? EndDate { get; set; }
        
        public string Title { get; set; }
        
        public string Description { get; set; }
        
        public bool Delete { get; set; }
    }
}
