/*
 * Contract for turning an XML response string into a typed result.
 */
namespace Mirolor.Sgd
{
    internal interface ISgdResponseParser<T>
    {
        T ParseResponse(string xml);
    }
}
