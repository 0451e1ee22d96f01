/*
 * One flight segment. Marketing and operating airline codes and flight numbers are kept apart.
 * Departure and arrival each have an airport code, day, date, time and terminal, alongside
 * equipment, a technical stopover airport, elapsed time, cabin, seat class, fare basis and airline
 * reference. Every value is a string, so no date, time or number parsing happens in this type.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderSegment
{
    public class OrderSegmentModel
    {
        public string Segment { get; set; }
        
        public string AirlineCode { get; set; }
        
        public string FlightNumber { get; set; }
        
        public string OperatingAirlineCode { get; set; }
        
        public string OperatingFlightNumber { get; set; }
        
        public string DepartureAirportCode { get; set; }
        
        /// <summary>
        /// Day, date and time are separate strings, so they are stored as given and never checked
        /// against each other here.
        /// </summary>
        public string DepartureDay { get; set; }
        
        public string DepartureDate { get; set; }
        
        public string DepartureTime { get; set; }
        
        public string DepartureTerminal { get; set; }
        
        public string ArrivalAirportCode { get; set; }
        
        public string ArrivalDay { get; set; }
        
        public string ArrivalDate { get; set; }
        
        public string ArrivalTime { get; set; }
        
        public string ArrivalTerminal { get; set; }
        
        public string Equipment { get; set; }
        
        public string TechnicalStopoverAirportCode { get; set; }
        
        public string ElapsedTime { get; set; }
        
        public string Cabin { get; set; }
        
        public string SeatClass { get; set; }
        
        public string FarebasisCode { get; set; }
        
        public string AirlineReference { get; set; }
        
        /// <summary>
        /// Baggage allowance is given per passenger group: adult, youth, child and infant.
        /// </summary>
        public string AdultBaggage { get; set; }
        
        public string YouthBaggage { get; set; }
        
        public string ChildBaggage { get; set; }
        
        public string InfantBaggage { get; set; }
    }
}
