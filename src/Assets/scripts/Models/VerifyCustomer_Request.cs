/*
 * Request model that adds a mobile number and a numeric OTP to RequestBase.
 */
using Models;

namespace Assets.scripts.Models
{
    public class VerifyCustomer_Request : RequestBase
    {
        public string MobileNo { get; set; }
        public int OTP { get; set; }
    }
}
