/*
 * Declares an abstract base whose subclasses supply the URL of a request.
 */
namespace ZalteRia
{
    public abstract class RequestBase
    {
        public abstract string GetUrl();
    }
}
