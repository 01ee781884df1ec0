/*
 * Dispatches each deserialized message to the registered handlers on the thread pool, between
 * StartProcessor and StopProcessor. ProcessMessage checks the cancellation token and queues the
 * work, and ProcessMessageInternal then offers the message to the handlers in the order they were
 * added. Errors inside the handlers never reach the caller; they are raised through
 * OnMessageProcessorException, while errors in queuing are only logged.
 */
using Serilog;
using Mirolor.Sipp.Api;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Mirolor.Sipp.Core
{
    /// <summary>
    /// Processor di messaggi
    /// </summary>
    public class MessageProcessor : IMessageProcessor
    {
        /// <summary>
        /// Lista degli handler
        /// </summary>
        private readonly IList<Handlers.ISippMessageHandler> handlers = new List<Handlers.ISippMessageHandler>();

        /// <summary>
        /// Event handler per gli errori
        /// di export/download
        /// </summary>
        public event EventHandler<MessageProcessorExceptionEventArgs> OnMessageProcessorException;

        /// <summary>
        /// Token per la cancellazione del processing
        /// </summary>
        private CancellationTokenSource cancellationToken = null;

        public void AddMessageHandler(Handlers.ISippMessageHandler handler)
        {
            // Handlers are tried in registration order, so an earlier handler that accepts and
            // handles a message keeps it from later ones.
            handlers.Add(handler);
        }

        public void RemoveMessageHandler(Handlers.ISippMessageHandler handler)
        {
            handlers.Remove(handler);
        }

        public void StartProcessor()
        {
            // Stopping first cancels any earlier token, so a restart always begins with a fresh,
            // uncancelled token.
            StopProcessor();
            cancellationToken = new CancellationTokenSource();
        }

        public void StopProcessor()
        {
            cancellationToken?.Cancel();
            cancellationToken = null;
        }

        public void ProcessMessage(SippMessage sippMessage, ISippClientContext context)
        {
            try
            {
                // Before StartProcessor or after StopProcessor the field is null. This line then
                // throws, and the message is logged as an unexpected error and dropped.
                cancellationToken.Token.ThrowIfCancellationRequested();
                // The work runs on a pool thread, so several messages can be handled at the same
                // time and not necessarily in arrival order. The caller returns at once.
                ThreadPool.QueueUserWorkItem(state => ProcessMessageInternal(sippMessage, context));
            }
            catch (OperationCanceledException e)
            {
                Log.Debug(e, "ProcessJob cancellato");
            }
            catch (Exception e)
            {
                Log.Error(e, "Errore imprevisto durante il ProcessJobs");
            }
        }

        private void ProcessMessageInternal(SippMessage message, ISippClientContext context)
        {
            try
            {
                bool accepted = false;
                Log.Information("ProcessMessageInternal id=" + message.MessageId + ", payload=" + (message.Payload?.ToString()) +" " + message.ToString());
                // A handler that accepts but returns false lets the search go on, and the first
                // one returning true ends it. The warning is logged only when no handler accepted.
                foreach (var handler in handlers)
                {
                    if (handler.AcceptMessage(message))
                    {
                        accepted = true;
                        var isHandled = handler.HandleMessage(message, context);
                        if (isHandled) return;
                    }
                }
                if (!accepted)
                {
                    // With a null payload, GetType throws here, and the error goes to the event
                    // instead of this warning.
                    Log.Warning("Payload sconosciuto: {payloadType}", message.Payload.GetType());
                }
            }
            catch (Exception e)
            {
                FireOnMessageProcessorException(e);
            }
        }

        /// <summary>
        /// Chiama l'evento di errore del messageprocessor
        /// </summary>
        /// <param name="e">il messaggio d'errore</param>
        private void FireOnMessageProcessorException(Exception e)
        {
            // With no subscriber, the exception is dropped without any log.
            OnMessageProcessorException?.Invoke(this, new MessageProcessorExceptionEventArgs { Exception = e });
        }
    }

    /// <summary>
    /// Evento che passa l'exception generata durante
    /// export/download
    /// </summary>
    public class MessageProcessorExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// L'exception di cui si è verificato l'errore
        /// </summary>
        public Exception Exception { get; set; }
    }
}
