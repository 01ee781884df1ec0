/*
 * Opens the given path by handing it to Process.Start.
 */
using System.Diagnostics;
using System.IO.Compression;

namespace Mirolor.Client.Core
{
    static class CheckoutFileHelper
    {
        public static void CheckoutFile(string toOpen, string name)
        {
            Process.Start(toOpen);
        }
    }
}
