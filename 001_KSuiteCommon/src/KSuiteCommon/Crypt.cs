/*
 * XORs each input byte with the key-table byte at the same index modulo the table length, into a
 * new array; applying it twice restores the input.
 */
using System.Security.Cryptography;


namespace KSuiteCommon
{
    public class Crypt
    {
        public static byte[] MyCrypt(byte[] ms)
        {
            byte[] dms = new byte[ms.Length];

            for (int i = 0; i < ms.Length; i++)
            {
                dms[i] = (byte)(tab_cnv[i % tab_cnv.Length] ^ ms[i]);
            }
            return dms;
        }

        // Key placeholder: set the real XOR table here
        static byte[] tab_cnv = new byte[] { 0x00 };
    }
}
