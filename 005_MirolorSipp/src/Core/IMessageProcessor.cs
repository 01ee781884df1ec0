using System;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Core.Handlers;

namespace Mirolor.Sipp.Core
{
    /// <summary>
    /// The pipeline dispatches each incoming message to the registered handlers.
    /// </summary>
    public interface IMessageProcessor
    {
        /// <summary>
        /// Avvia la pipeline di gestione dei messaggi SIPP per l'instanza
        /// </summary>
        void StartProcessor();

        /// <summary>
        /// Ferma la pipeline di gestione dei messaggi SIPP per l'instanza
        /// </summary>
        void StopProcessor();

        /// <summary>
        /// Aggiunge un gestore di messaggi alla pipeline.
        /// Attenzione l'ordine di aggiunta potrebbe essere importante
        /// </summary>
        /// <param name="handler">Il gestore da aggiungere</param>
        void AddMessageHandler(ISippMessageHandler handler);

        /// <summary>
        /// Rimuove un gestore di messaggi alla pipeline
        /// </summary>
        /// <param name="handler">Il gestore da rimuovere</param>
        void RemoveMessageHandler(ISippMessageHandler handler);

        /// <summary>
        /// Gestisce un messaggio in ingresso
        /// </summary>
        /// <param name="message">Il messaggio da gestire</param>
        void ProcessMessage(SippMessage message, ISippClientContext context);
        
        /// <summary>
        /// Invocato quando si verificano eccezioni durante la gestione dei messaggi
        /// </summary>
        event EventHandler<MessageProcessorExceptionEventArgs> OnMessageProcessorException;
    }
}
