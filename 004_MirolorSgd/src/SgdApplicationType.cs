/*
 * Three application kinds with fixed numbers, so reordering the members keeps their stored values.
 */
namespace Mirolor.Sgd
{
    public enum SgdApplicationType
    {
        XApplication = 0,
        HtmlDocument = 1,
        Unknown = 2,
    }
}
