// Stand-in for Codecrete.SwissQRBill.Generator.Payments (not served here): the ISO 11649 creditor
// reference that 009's EPCQRCodeData builds.
using System;
using System.Linq;
using System.Numerics;

namespace Codecrete.SwissQRBill.Generator
{
    public static class Payments
    {
        /// <summary>
        /// ISO 11649: "RF", two check digits and the raw reference (1 to 21 letters or digits, white
        /// space removed). The check digits are 98 minus (reference + "RF00" mod 97), letters counting
        /// A = 10 ... Z = 35.
        /// </summary>
        public static string CreateIso11649Reference(string rawReference)
        {
            string reference = new string((rawReference ?? "").Where(c => !char.IsWhiteSpace(c)).ToArray()).ToUpperInvariant();
            if (reference.Length < 1 || reference.Length > 21 || !reference.All(c => (c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z')))
                throw new ArgumentException("The reference must have 1 to 21 letters or digits: " + rawReference, nameof(rawReference));
            string digits = string.Concat((reference + "RF00").Select(c => char.IsDigit(c) ? c.ToString() : (c - 'A' + 10).ToString()));
            int check = 98 - (int)(BigInteger.Parse(digits) % 97);
            return "RF" + check.ToString("00") + reference;
        }
    }
}
