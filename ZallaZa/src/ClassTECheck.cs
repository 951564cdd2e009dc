using Microsoft.Win32;
using System;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZallaZa
{
    class ClassTECheck
    {
        /// <summary>
        /// Only the domain after the first "@" is converted, since the local part is kept as typed.
        /// </summary>
        private string MailAddressStringToPunycode(string mailAddress)
        {
            //nur die Domain-Angabe (was nach dem @-Zeichen kommt) muss geschnittet werden!
            string ascii = Regex.Replace(mailAddress,
                                            @"(@)(.+)$",
                                            this.ConvertMatchToPunycode);
            return ascii;
        }

        /// <summary>
        /// Group 1 is the "@" itself and is put back in front of the converted domain.
        /// </summary>
        string ConvertMatchToPunycode(Match match)
        {
            // use IdnMapping class to convert Unicode domain names.  
            var idn = new System.Globalization.IdnMapping();

            // Pull out and process domain name (throws ArgumentException).  
            string domainName = match.Groups[2].Value;
            // Throws ArgumentException for a domain that cannot be mapped, which CheckMailAddress
            // reports as invalid.
            string domainNameAscii = idn.GetAscii(domainName);

            return match.Groups[1].Value + domainNameAscii;
        }

        /// <summary>
        /// Returns true or throws ArgumentException with a user-facing message; it never returns
        /// false.
        /// </summary>
        public bool CheckMailAddress(String address, String displayName)
        {
            try
            {
                string asciiAddress = MailAddressStringToPunycode(address);
                MailAddress mailAddress = new System.Net.Mail.MailAddress(asciiAddress, displayName);
                // A space left inside the formatted address (without the display name) counts as a format error.
                if (new System.Net.Mail.MailAddress(asciiAddress).ToString().Trim().Contains(" "))
                    throw new System.FormatException("(enthält Leerzeichen)!");
                return true;
            }
            catch(ArgumentNullException ex)
            {
                throw new ArgumentException("Die Empfangs-Adresse für E-Mail-Bestätigung ist leer!", ex);
            }
            catch (FormatException ex)
            {
                throw new ArgumentException("Die Empfangs-Adresse für E-Mail-Bestätigung entspricht nicht einem gültigen Email-Format!", ex);
            }
            catch (ArgumentException ex)
            {
                throw new ArgumentException("Die Empfangs-Adresse für E-Mail-Bestätigung ist ungültig!", ex);
            }
        }        
    }
}
