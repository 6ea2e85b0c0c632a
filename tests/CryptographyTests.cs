/*
 * Checks that Cryptography, keyed by WithTestKeys, gives back the text it encrypted and refuses
 * both a token with one flipped bit and one of 47 bytes.
 */
using System.Security.Cryptography;
using Shinkansen.Support;
using Xunit;

namespace Shinkansen.Tests
{
    public class CryptographyTests : WithTestKeys
    {
        private readonly Cryptography _crypt = new Cryptography();

        [Fact]
        public void DecryptReturnsWhatEncryptTook()
        {
            byte[] token = _crypt.Encrypt("p=/js/a.js&ft=j");

            Assert.Equal("p=/js/a.js&ft=j", _crypt.Decrypt(token));
        }

        [Fact]
        public void AlteredOrShortTokensAreRefused()
        {
            byte[] token = _crypt.Encrypt("p=/js/a.js&ft=j");
            // Flipping the low bit of byte 20 must make Decrypt throw rather than return altered
            // text.
            token[20] ^= 1;

            Assert.Throws<CryptographicException>(() => _crypt.Decrypt(token));
            Assert.Throws<CryptographicException>(() => _crypt.Decrypt(new byte[47]));
        }
    }
}
