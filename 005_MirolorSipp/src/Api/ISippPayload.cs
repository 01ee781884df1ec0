namespace Mirolor.Sipp.Api
{
    /// <summary>
    /// Contenuto di un messaggio SIPP (interfaccia marcatore)
    /// </summary>
    public interface ISippPayload
    {
    }
}
