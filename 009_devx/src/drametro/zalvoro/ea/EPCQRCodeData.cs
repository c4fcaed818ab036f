/*
 * Holds the fields of an EPC QR code credit-transfer payment and turns them into the
 * newline-separated text the code encodes. The constructor fixes the service tag, function and
 * currency and picks version 002 with ISO 8859-1. Callers fill in BIC, creditor name, IBAN, amount
 * and remittance fields, then call ToEPCText. Value equality and hashing cover the
 * payment-specific fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Codecrete.SwissQRBill.Generator;

namespace drametro.zalvoro.ea
{
    sealed class EPCQRCodeData : IEquatable<EPCQRCodeData>
    {
        public enum EPCQRCodeVersion
        {
            v002
        }

        /// <summary>
        /// Numbering starts at 1 and each member follows on, so utf8 is 1, iso8859_1 is 2 and
        /// iso8859_15 is 8. ToEPCText writes this integer value into the text.
        /// </summary>
        public enum EPCQRCharCode
        {
            utf8 = 1,

            iso8859_1,

            iso8859_2,
            iso8859_4,
            iso8859_5,
            iso8859_7,
            iso8859_10,

            iso8859_15
        }

        /// <summary>
        /// ServiceTag, Function and Currency have private setters and are only assigned here, so
        /// every instance keeps "BCD", "SCT" and "EUR".
        /// </summary>
        public EPCQRCodeData()
        {
            this.ServiceTag = "BCD";
            this.Version = EPCQRCodeVersion.v002;
            this.CharCode = EPCQRCharCode.iso8859_1;
            this.Function = "SCT";
            this.Currency = "EUR";
        }


        public string ServiceTag
        {
            get;
            private set;
        }

        public EPCQRCodeVersion Version
        {
            get;
            set;
        }

        public EPCQRCharCode CharCode
        {
            get;
            set;
        }

        public string Function
        {
            get;
            private set;
        }

        public string BIC
        {
            get;
            set;
        }

        public string CreditorName
        {
            get;
            set;
        }

        public string IBAN
        {
            get;
            set;
        }

        public decimal Amount
        {
            get;
            set;
        }


        public string Currency
        {
            get;
            private set;
        }


        public string Reference
        {
            get;
            private set;
        }

        /// <summary>
        /// Reference has no public setter, so this is the only way to set it. The raw input is
        /// passed to the SwissQRBill helper, which builds an ISO 11649 creditor reference from it.
        /// </summary>
        public void CreateAndSetCreditorReference(string rawReference)
        {
            this.Reference = Payments.CreateIso11649Reference(rawReference);
        }

        public string Usage
        {
            get;
            set;
        }

        public string PayInformation
        {
            get;
            set;
        }

        /// <summary>
        /// The EPC text, one element a line: the purpose code stays empty, an amount of 0 is left out
        /// and trailing empty lines are dropped.
        /// </summary>
        public string ToEPCText()
        {
            // An amount of 12.5 becomes "EUR12.50". The invariant culture keeps the decimal point
            // from turning into a comma.
            string amount = this.Amount == 0 ? "" : this.Currency + this.Amount.ToString("0.00", CultureInfo.InvariantCulture);
            // Version "v002" loses its leading letter and becomes "002". Null properties join as
            // empty lines, and TrimEnd removes empty elements only from the end.
            return string.Join("\n", this.ServiceTag, this.Version.ToString().Substring(1), (int)this.CharCode, this.Function,
                               this.BIC, this.CreditorName, this.IBAN, amount, "", this.Reference, this.Usage, this.PayInformation).TrimEnd('\n');
        }


        public override bool Equals(object obj)
        {
            return Equals(obj as EPCQRCodeData);
        }
        /// <summary>
        /// CharCode, ServiceTag, Function and Currency are not compared, so two instances that
        /// differ only in encoding count as equal.
        /// </summary>
        public bool Equals(EPCQRCodeData other)
        {
            return other != null &&
                   this.Version == other.Version &&
                   EqualityComparer<decimal>.Default.Equals(this.Amount, other.Amount) &&
                   this.CreditorName == other.CreditorName &&
                   this.BIC == other.BIC &&
                   this.IBAN == other.IBAN &&
                   this.Reference == other.Reference &&
                   this.Usage == other.Usage &&
                   this.PayInformation == other.PayInformation;
        }

        /// <summary>
        /// Each field is folded in by multiplying the running value and adding the field's hash.
        /// Unchecked int overflow simply wraps around.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -765739998;
            hashCode = hashCode * -1521134295 + this.Version.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<decimal>.Default.GetHashCode(this.Amount);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Currency);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.BIC);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.CreditorName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Reference);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Usage);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.PayInformation);
            return hashCode;
        }
    }
}
