/*
 * Declares a contract that turns an original error message into replacement text.
 */
namespace Mirolor.Client.Core
{
    interface IErrorTranslator
    {
        string TranslateErrorMessage ( string originalMessage ) ;
    }
}
