using System;
using System.Linq; //ToArray

namespace System.Data.SQLiteServer
{
    /// <summary>
    /// Keeps the installed license key only as a derived hash. The raw key passed to InstallKey is
    /// not stored.
    /// </summary>
    public static class SQLiteServerLicense
    {
        private const int HASH_ITERATIONS = 1000;
        private const string HASH_PEPPER =
            "0000000000000000000000000000000000000000000000000000000000000000";

        /// <summary>
        /// Two hex digits per byte, so 2n digits give n bytes. An odd trailing digit is ignored.
        /// </summary>
        private static byte[] HexToBin(string hexString)
        {
            byte[] binData = new byte[hexString.Length / 2];
            for (int i = 0; i < binData.Length; i++)
            {
                binData[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }
            return binData;
        }

        // Default license key, 256 bits of zero
        private static byte[] _key = new byte[32];

        // Accessed from server
        internal static byte[] Key
        { 
            // Returns the stored array itself, not a copy.
            get { return _key; }
        }

        /// <summary>
        /// Allows for license key to be changed
        /// </summary>
        /// <param name="key">Key to validate</param>
        public static void InstallKey(byte[] key)
        {
            // The in-memory key is actually a hash of the key content, which raises
            // the cost of using altered keys (brute force attack)
            var secretHash = new System.Security.Cryptography.HMACSHA256(
                HexToBin(HASH_PEPPER)).ComputeHash(key);
            // Seeds the result with the first HMAC. Each round then keys a new HMAC with the
            // previous output and XORs it in: 1001 HMACs, 32 bytes.
            byte[] resultHash = secretHash.ToArray();

            for (int i = 0; i < HASH_ITERATIONS; i++)
            {
                secretHash = new System.Security.Cryptography.HMACSHA256(secretHash).
                    ComputeHash(key);

                for (int j = 0; j < resultHash.Length; j++)
                {
                    resultHash[j] ^= secretHash[j];
                }
            }

            // The key is replaced only after every round has finished.
            _key = resultHash;
        }
    }
}
