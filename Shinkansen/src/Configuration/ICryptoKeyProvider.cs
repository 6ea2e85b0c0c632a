namespace Shinkansen.Configuration
{
    /// <summary>
    /// Provider for keys used in cryptography functions.
    /// <seealso cref="Shinkansen.Support.Cryptography"/>
    /// </summary>
    public interface ICryptoKeyProvider
    {
        /// <summary>
        /// Gets the key.
        /// </summary>
        string Key { get; }

        /// <summary>
        /// Gets the IV.
        /// </summary>
        string IV { get; }
    }
}
