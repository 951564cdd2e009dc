/*
 * Holds an addressee record as plain properties; ToString2 joins name and alias with a dash, so a
 * null Alias gives "Name - ".
 */
using System;

namespace ZallaZa
{
    class ClassDatevSDD
    {
    }

    class ClassDatevSDDAdressat
    {
        public Guid ID { get; set; }

        public String Name { get; set; }

        public String Alias { get; set; }

        public String Typ { get; set; }

        public String Status { get; set; }

        public String ToString2()
        {
            return "" + this.Name + " - " + this.Alias;
        }
    }
}
