using System;

namespace Shinkansen.Configuration
{
    /// <summary>
    /// Builder used for dependency injection of components inside Framework.
    /// <seealso cref="ICryptoKeyProvider"/>
    /// </summary>
    public class CryptoProviderBuilder
    {
        #region Private Fields

        /// <summary>
        /// One shared builder per AppDomain; a provider set here applies to every later encrypt and
        /// decrypt call.
        /// </summary>
        private static readonly CryptoProviderBuilder _instance = new CryptoProviderBuilder();
        private Func<ICryptoKeyProvider> _providerFactory;

        #endregion Private Fields

        #region Public Properties
        
        /// <summary>
        /// Gets the default instance of the <see cref="CryptoProviderBuilder" /> class.
        /// </summary>
        /// <value>The default instance of the <see cref="CryptoProviderBuilder" /> class.</value>
        public static CryptoProviderBuilder Current
        {
            get { return _instance; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="CryptoProviderBuilder" /> class.
        /// </summary>
        /// <remarks>
        /// Sets the default alghoritm instance used in cryptography.
        /// </remarks>
        public CryptoProviderBuilder()
        {
            Reset();
        }

        /// <summary>
        /// Resets to default configuration.
        /// </summary>
        /// <remarks>
        /// Default cryptoprovider is <see cref="MachineKeyCryptoProvider"/>
        /// </remarks>
        public void Reset()
        {
            // Creates a new provider on each call, but its keys are static and read only once, so
            // later web.config edits take effect only after restart.
            _providerFactory = () => new MachineKeyCryptoProvider();
        }

        /// <summary>
        /// Gets an instance of <see cref="ICryptoKeyProvider"/>.
        /// </summary>
        public ICryptoKeyProvider GetCryptoProvider()
        {
            return _providerFactory();
        }

        /// <summary>
        /// Sets an instance of <see cref="ICryptoKeyProvider"/>.
        /// </summary>
        /// <param name="cryptoKeyProvider">The instance of <see cref="ICryptoKeyProvider"/>.</param>
        /// <exception cref="System.ArgumentNullException">If <paramref name="cryptoKeyProvider"/> is <c>null</c>.</exception>
        public void SetCryptoProvider(ICryptoKeyProvider cryptoKeyProvider)
        {
            if (cryptoKeyProvider == null)
                throw new ArgumentNullException("cryptoKeyProvider");

            // The same instance is returned on every call until Reset or another Set replaces it.
            _providerFactory = () => cryptoKeyProvider;
        }

        #endregion
    }
}
