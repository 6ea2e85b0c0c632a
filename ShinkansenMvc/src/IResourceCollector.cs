/*
 * Sink for JavaScript and CSS paths passed to a collector delegate.
 */
namespace Shinkansen.Mvc
{
    public interface IResourceCollector
    {
        void AddJs(string path);
        void AddCss(string path);
    }
}
