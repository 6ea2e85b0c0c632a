/*
 * Supplies the key strings read from the machineKey element of the application's web.config: Key
 * returns the decryptionKey attribute and IV returns the validationKey attribute. Both are read
 * once by the static constructor and shared by every instance.
 */
using System;
using System.Configuration;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Web;

namespace Shinkansen.Configuration
{
    /// <summary>
    /// Provides key used in cryptography functions from predefined machine key 
    /// located in web.config.
    /// <seealso cref="ICryptoKeyProvider"/>
    /// </summary>
    public class MachineKeyCryptoProvider : ICryptoKeyProvider
    {
        private static readonly string _key;
        private static readonly string _iv;
        private const string _configurationError =
            "To use StaticResourceManager, you need to declare a <machineKey> section in web.config and generate validationKey and decryptionKey.";

        /// <summary>
        /// Runs once per application domain on first use of the type and needs HttpContext.Current
        /// to map the path. A missing element, a missing attribute or an empty value throws; an
        /// exception here is rethrown as TypeInitializationException and the type stays unusable
        /// afterwards.
        /// </summary>
        static MachineKeyCryptoProvider()
        {
            var webConfig = HttpContext.Current.Server.MapPath("~/web.config");

            var doc = XDocument.Load(webConfig);
            var machineKeyElementPath = "/configuration/system.web/machineKey";
            var machineKeyElement = doc.XPathSelectElement(machineKeyElementPath);
            if (machineKeyElement == null)
                throw new ConfigurationErrorsException(_configurationError);

            var attributeKey = machineKeyElement.Attribute("decryptionKey");
            var attributeIv = machineKeyElement.Attribute("validationKey");

            if (attributeKey == null || attributeIv == null)
                throw new ConfigurationErrorsException(_configurationError);

            _key = attributeKey.Value;
            _iv = attributeIv.Value;

            if (String.IsNullOrEmpty(_key) || String.IsNullOrEmpty(_iv))
                throw new ConfigurationErrorsException(_configurationError);
        }

        #region ICryptoKeyProvider Members

        public string Key { get { return _key; } }
        public string IV { get { return _iv; } }

        #endregion
    }
}
