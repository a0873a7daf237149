/*
 * Turns a token into a six-character code: the token's ASCII bytes are hashed with HMAC-SHA256
 * under a fixed key, and the first six hash bytes are mapped onto an alphanumeric alphabet, so
 * equal tokens give equal codes.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CSPasswordGenerator;

public class CSOTP
{
    private static readonly byte[] secretkey = Encoding.ASCII.GetBytes("<SECRET_KEY_PLACEHOLDER>");

    private const string passwordCharsDic = "ABCDEFHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz1234567890";
    private const int passwordSize = 6;

    public static string CreateSignature(string token)
    {
        using (var h = new HMACSHA256(secretkey))
        {
            var src = h.ComputeHash(Encoding.ASCII.GetBytes(token));

            StringBuilder sb = new StringBuilder("",passwordSize);
            for (int i = 0; i < passwordSize; i++)
            {
                // Each hash byte (0–255) is reduced modulo the 61-character alphabet; for example,
                // byte 200 gives index 17, which is 'S'.
                sb.Append(passwordCharsDic[src[i]%passwordCharsDic.Length]);
            }

            return sb.ToString();
        }
    }
}
