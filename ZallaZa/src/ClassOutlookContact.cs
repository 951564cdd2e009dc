/*
 * Holds one contact's names, company, e-mail address and three separate fax numbers (other, home,
 * business) as independent string properties.
 */
using System;

namespace ZallaZa
{
    public class ClassOutlookContact
    {
        public String Lastname { get; set; }
        public String Firstname { get; set; }
        public String OtherFaxnumber { get; set; }
        public String HomeFaxnumber { get; set; }
        public String BusinessFaxnumber { get; set; }
        public String Companyname { get; set; }
        public String Emailaddress { get; set; }
    }
}
