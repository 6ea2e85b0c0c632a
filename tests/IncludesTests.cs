/*
 * Checks that ShinkansenMvc.Includes throws ArgumentNullException for a null collector or null
 * options, and InvalidOperationException once the collector adds a script or stylesheet with an
 * empty or null path.
 */
using System;
using Shinkansen.Core;
using Shinkansen.Mvc;
using Xunit;

namespace Shinkansen.Tests
{
    public class IncludesTests
    {
        [Fact]
        public void NullCollectorNullOptionsAndEmptyPathsAreRefused()
        {
            Assert.Throws<ArgumentNullException>(() => ShinkansenMvc.Includes(null));
            Assert.Throws<ArgumentNullException>(() => ShinkansenMvc.Includes(c => c.AddJs("a.js"), null));
            Assert.Throws<InvalidOperationException>(() => ShinkansenMvc.Includes(c => c.AddJs("")));
            Assert.Throws<InvalidOperationException>(() => ShinkansenMvc.Includes(c => c.AddCss(null)));
        }
    }
}
