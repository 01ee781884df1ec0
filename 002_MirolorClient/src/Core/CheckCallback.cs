namespace Mirolor.Client.Core
{
    /// <summary>
    /// Represents a check callback used to support IDP call queuing when server is
    /// busy. 
    /// </summary>
    public delegate void CheckCallback( string message) ;
}
