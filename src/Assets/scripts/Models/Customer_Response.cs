/*
 * Response model that carries a list of customer records on top of whatever ResponseBase provides;
 * each record is a flat set of public get/set properties with no logic of its own.
 */
using Models;
using System;
using System.Collections.Generic;

namespace Assets.scripts.Models
{
    public class Customer_Response : ResponseBase
    {
        /// <summary>
        /// Nothing here initializes the list, so it stays null until a value is assigned, for
        /// example by deserialization.
        /// </summary>
        public List<CustomerList> datalist { get; set; }

        public class CustomerList
        {
            public int ID { get; set; }
            public string CustName { get; set; }
            public string MobileNo { get; set; }
            public string AadharNo { get; set; }
            public string AadharImg { get; set; }
            public bool IsVerified { get; set; }
            public DateTime DnT { get; set; }
            public DateTime VerificationDate { get; set; }
            public int ID_Mast_User { get; set; }
            public bool IsActive { get; set; }
            public string SMSResponse { get; set; }
            public string SMSResponseCode { get; set; }
            public int RetailerID { get; set; }
        }
    }
}
