/*
 * Computes MD5 over part of a byte array. With count left at -1, the last MD5LENGTH bytes are
 * excluded, so a 40-byte buffer hashes bytes 0 to 23.
 */
using System.Security.Cryptography;

namespace EVNEVAN.Utils.ByteExtends
{
    public static class CryptUtil
    {
        public const int MD5LENGTH = 16;

        public static byte[] _calcMD5(this byte[] data, int count = -1, int offset = 0)
        {
            if (count < 0)
                count = data.Length - MD5LENGTH;

            using (MD5 md5Hash = MD5.Create())
            {
                return md5Hash.ComputeHash(data, offset, count);
            }
        }

    }
}
