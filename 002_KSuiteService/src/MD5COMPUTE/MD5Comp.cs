using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace MD5COMPUTE
{
    /// <summary>
    /// Hashes with MD5, so every digest is 16 bytes. One hasher instance is reused by every method.
    /// </summary>
    public class MD5Comp
    {
        //This is the vriable that handles md5 hashing process
        private MD5 md5Hasher = MD5.Create();

        //This method is to calculate the hash value of the full lenght of a byte array
        //The input is the buffer we wish to hash and the output is the accodinet of the hash value
        public void Calculate(byte[] Buffer, ref byte[] ReturnHash)
        {
            ReturnHash = md5Hasher.ComputeHash(Buffer);
        }

        //This goes a step further, now we want to calculate the hash value of a memorystream buffer
        //The input variable is the same as the above described method except now we pass a memorystream
        public void Calculate(MemoryStream M, ref byte[] ReturnHash)
        {
            // ComputeHash reads from the stream's current position to the end. Bytes before
            // Position are not hashed.
            ReturnHash = md5Hasher.ComputeHash(M);
        }
        
        // This method is to calculate the md5 hash value of a buffer contaning a collection of byte arrays
        // The address shows where each data array starts and what their size is
        // The output is the calculated hash value
        public void Calculate(byte[] Buffer, MD5Area[] Address, ref byte[] ReturnHash)
        {
            int i;

            // The scratch copy is the size of the whole buffer, so the area sizes together must
            // not exceed Buffer's length or Array.Copy throws.
            byte[] temp = new byte[Buffer.GetLength(0)];
            int size = 0;
            // Areas are joined in array order, and they may overlap or repeat. For example, areas
            // (Start 0, Size 4) and (Start 10, Size 6) hash 10 bytes: bytes 0..3 followed by bytes
            // 10..15.
            for (i = 0; i < Address.Length; i++)
            {
                Array.Copy(Buffer, Address[i].Start, temp, size, Address[i].Size);
                size += Address[i].Size;
            }
            ReturnHash = md5Hasher.ComputeHash(temp,0,size);
        }

        //This method is to calculate the md5 hash value of a memorystream buffer contaning a collection of byte arrays
        public void Calculate(MemoryStream M, MD5Area[] Address, ref byte[] ReturnHash)
        {
            // ToArray takes the whole stream content, whatever the current Position is.
            Calculate(M.ToArray(), Address, ref ReturnHash);
        }

        #region Compare
        //There are 4 variants of this method
        //This method does not take number arrays inside the message. Only hash value is checked without any regard to what the message is
        //The method simply calculates the hash value of the buffer and compares the result with the input value
        public bool Compare(byte[] Buffer, string testMD5)
        {
            byte[] computed = new byte[16];
            Calculate(Buffer,ref computed);
            // BitConverter gives uppercase hex and Equals compares ordinally, so a lowercase
            // testMD5 never matches.
            string computedMD5 = BitConverter.ToString(computed).Replace("-", "");
            // Returns false when the digests match and true when they differ.
            return computedMD5.Equals(testMD5) ? false : true;
        }

        //This method does not take number arrays inside the message. Only hash value is checked without any regard to what the message is
        //The method simply calculates the hash value of the buffer and compares the result with the input value
        //Note that this method uses a byte array as the input hash value
        public bool Compare(byte[] Buffer, byte[] testHash)
        {
            byte[] computed = new byte[16];
            Calculate(Buffer, ref computed);
            // Returns false when the digests match and true when they differ. A testHash that is
            // not exactly 16 bytes always gives true.
            return computed.SequenceEqual(testHash) ? false : true;
            
        }

        //This method checks the has value when the message has a number array inside
        //The address passed to the method as the input will indicate the number arrays inside the message and how big they are
        //Only the areas given by the address are hashed and the result is compared with the input value
        public bool Compare(byte[] Buffer, MD5Area[] Address, string testMD5)
        {
            byte[] computed = new byte[16];
            Calculate(Buffer, Address, ref computed);
            string computedMD5 = BitConverter.ToString(computed).Replace("-", "");
            // Same uppercase-hex rule as above. Returns false on a match and true otherwise.
            return computedMD5.Equals(testMD5) ? false : true;
        }

        //This method checks the has value when the message has a number array inside
        //Note that unlike the above method this one takes the hash value in the form of a byte array
        public bool Compare(byte[] Buffer, MD5Area[] Address, byte[] testHash)
        {
            byte[] computed = new byte[16];
            Calculate(Buffer, Address, ref computed);
            // Returns false on a match and true otherwise.
            return computed.SequenceEqual(testHash) ? false : true;
        }
        #endregion
    }
}
