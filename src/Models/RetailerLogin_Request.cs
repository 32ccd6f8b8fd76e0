/*
 * Sends a retailer's code and password with the device, system and network location it signs in
 * from, plus the access fields every request holds.
 */
namespace Models
{
    /// <summary>
    /// Retailer sign-in with the device it signs in from.
    /// </summary>
    public class RetailerLogin_Request : RequestBase
    {
        public string Code { get; set; }
        public string Password { get; set; }
        public string DeviceID { get; set; }
        public string SystemID { get; set; }
        /// <summary>
        /// A byte, so only values 0 to 255 fit.
        /// </summary>
        public byte PlatformID { get; set; }
        public string IPAddr { get; set; }
        public string ISP { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string Country { get; set; }
    }
}
