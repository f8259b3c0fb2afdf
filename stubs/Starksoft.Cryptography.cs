// Stand-in for the Starksoft.Cryptography library: Crc32 hands on to System.IO.Hashing's Crc32
// (NuGet System.IO.Hashing), wrapped as a HashAlgorithm so it is used the way MD5 and SHA1 are.
using System;
using System.Security.Cryptography;

namespace Starksoft.Cryptography
{
    public class Crc32 : HashAlgorithm
    {
        private System.IO.Hashing.Crc32 _crc = new System.IO.Hashing.Crc32();

        public Crc32()
        {
            HashSizeValue = 32;
        }

        public override void Initialize()
        {
            _crc.Reset();
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            _crc.Append(new ReadOnlySpan<byte>(array, ibStart, cbSize));
        }

        protected override byte[] HashFinal()
        {
            // System.IO.Hashing gives the value little-endian; reversed, its hex reads as the usual CRC32 ("123456789" -> CBF43926)
            byte[] hash = _crc.GetHashAndReset();
            Array.Reverse(hash);
            return hash;
        }
    }
}
