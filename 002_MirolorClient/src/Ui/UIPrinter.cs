/*
 * A callback type that sends output to a named printer for a given number of copies.
 */
using System.Drawing.Printing;

namespace Mirolor.Client.Ui
{
    public delegate void UIPrinter ( string printerName , int copies );
}
