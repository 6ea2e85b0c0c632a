using System;

namespace Shinkansen.Crunchers
{
    /// <summary>
    /// Builder for configuring and initializing cruncher
    /// instances inside Shinkansen.
    /// </summary>
    public class CruncherBuilder
    {
        #region Private Fields

        /// <summary>
        /// Shared per AppDomain; the handler asks it for crunchers on every request.
        /// </summary>
        private static readonly CruncherBuilder _instance = new CruncherBuilder();
        private Func<Support.ICssCruncher> _cssCruncherFactory;
        private Func<Support.IJsCruncher> _jsCruncherFactory;
        #endregion Private Fields

        #region Public Properties
        
        /// <summary>
        /// Gets the default instance of the <see cref="CruncherBuilder" /> class.
        /// </summary>
        /// <value>The default instance of the <see cref="CruncherBuilder" /> class.</value>
        public static CruncherBuilder Current
        {
            get { return _instance; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="CruncherBuilder" /> class.
        /// </summary>
        /// <remarks>
        /// <see cref="MicrosoftCssCruncher"/> and <see cref="MicrosoftJsCruncher"/> are set as the default for CSS and JS minifier.
        /// </remarks>
        public CruncherBuilder()
        {
            Reset();
        }

        /// <summary>
        /// Reset all the cruncher options to default ones.
        /// </summary>
        /// <remarks>
        /// The <see cref="MicrosoftCssCruncher"/> and <see cref="MicrosoftJsCruncher"/> are honored as the
        /// default mechanism for crunching CSS and JS.
        /// </remarks>
        public void Reset()
        {
            // Default factories build a new cruncher on each Get call.
            _cssCruncherFactory = () => new MicrosoftCssCruncher();
            _jsCruncherFactory = () => new MicrosoftJsCruncher();
        }

        /// <summary>
        /// Gets the instance of <see cref="ICssCruncher" />.
        /// </summary>
        /// <returns>An instance of <see cref="ICssCruncher" /></returns>
        public Support.ICssCruncher GetCssCruncher()
        {
            return _cssCruncherFactory();
        }

        /// <summary>
        /// Gets the instance of <see cref="IJsCruncher" />.
        /// </summary>
        /// <returns>An instance of <see cref="IJsCruncher" /></returns>
        public Support.IJsCruncher GetJsCruncher()
        {
            return _jsCruncherFactory();
        }

        /// <summary>
        /// Sets an instance of <see cref="ICssCruncher" />.
        /// </summary>
        /// <param name="cssCruncher">The <see cref="ICssCruncher" />.</param>
        /// <exception cref="System.ArgumentNullException">If <paramref name="cssCruncher" /> is <c>null</c>.</exception>
        public void SetCssCruncher(Support.ICssCruncher cssCruncher)
        {
            if (cssCruncher == null)
                throw new ArgumentNullException("cssCruncher");

            // After a Set, this one instance serves every request concurrently, so a replacement
            // must tolerate parallel Process calls.
            _cssCruncherFactory = () => cssCruncher;
        }

        /// <summary>
        /// Sets an instance of <see cref="IJsCruncher" />.
        /// </summary>
        /// <param name="jsCruncher">The <see cref="IJsCruncher" />.</param>
        /// <exception cref="System.ArgumentNullException">If <paramref name="jsCruncher" /> is <c>null</c>.</exception>
        public void SetJsCruncher(Support.IJsCruncher jsCruncher)
        {
            if (jsCruncher == null)
                throw new ArgumentNullException("jsCruncher");

            // Same as the CSS setter: one instance handles all requests until Reset.
            _jsCruncherFactory = () => jsCruncher;
        }
        #endregion
    }
}
