using System;
using Shinkansen.Configuration;
using Shinkansen.Model;
using Shinkansen.Runtime;
using Xunit;

// Tests share CryptoProviderBuilder.Current and CruncherBuilder.Current, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Shinkansen.Tests
{
    /// <summary>
    /// Plugs a fixed key provider in for each test and goes back to the default afterwards.
    /// </summary>
    public abstract class WithTestKeys : IDisposable
    {
        protected WithTestKeys()
        {
            CryptoProviderBuilder.Current.SetCryptoProvider(new Keys());
        }

        public void Dispose()
        {
            CryptoProviderBuilder.Current.Reset();
        }

        /// <summary>
        /// Encrypts the pairs of <paramref name="pairs"/> into a token and reads it back as the handler does.
        /// </summary>
        protected static ResourceInformation Resource(string pairs)
        {
            var token = new EncryptedQueryString();
            foreach (var pair in new QueryString(pairs))
                token.Add(pair.Key, pair.Value);

            return new ResourceInformation("?t=" + token);
        }

        private class Keys : ICryptoKeyProvider
        {
            public string Key { get { return "0123456789abcdef0123456789abcdef"; } }
            public string IV { get { return "validation key of the tests"; } }
        }
    }
}
