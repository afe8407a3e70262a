// Stand-in for the DynamicRest library, which no package registry serves: only what the Google
// image finder calls. See the README's stand-ins section.
namespace DynamicRest
{
    /// <summary>
    /// Format of the service's responses; only JSON is read.
    /// </summary>
    public enum RestClientMode
    {
        Json
    }
}
