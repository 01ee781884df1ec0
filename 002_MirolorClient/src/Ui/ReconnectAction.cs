namespace Mirolor.Client.Ui
{
    /// <summary>
    /// Represents the action to be performed whenever the RECONNECT button is clicked.
    /// </summary>
    /// <returns>True, if the reconnect should be made. False, if it should be cancelled.</returns>
    public delegate bool ReconnectAction();
}
