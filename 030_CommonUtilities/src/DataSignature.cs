/*
 * Signs a token through CSOTP and verifies a supplied signature by recomputing it and comparing.
 */
using CSPasswordGenerator;

namespace Common.Utilities
{
    public static class DataSignature
    {
        public static string CreateSignature(this string token)
        {
            return CSOTP.CreateSignature(token);
        }

        public static bool VerifySignature(this string token, string signedData)
        {
            var expectedSignature = CSOTP.CreateSignature(token);
            return SlowEquals(expectedSignature, signedData);
        }

        static private bool SlowEquals(string a, string b)
        {
            // Folds the length difference and every character difference up to the shorter length
            // into diff, so the loop never stops at the first mismatch.
            uint diff = (uint)a.Length ^ (uint)b.Length;
            for (int i = 0; i < a.Length && i < b.Length; i++)
                diff |= (uint)a[i] ^ (uint)b[i];
            return diff == 0;
        }
    }
}
