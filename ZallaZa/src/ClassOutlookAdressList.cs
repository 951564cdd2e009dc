/*
 * Holds an address list's identifier and name as string properties.
 */
using System;

namespace ZallaZa
{
    public class ClassOutlookAdressList
    {
        public String ID { get; set; }
        public String Name { get; set; }
    }
}
