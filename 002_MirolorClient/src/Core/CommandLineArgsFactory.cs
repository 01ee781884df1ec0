/*
 * Lets a second start of the client hand its command line to the instance already running, through
 * one named pipe per Windows user name. The sender connects, waiting up to five seconds, then
 * writes the argument count followed by each string using BinaryWriter. The receiver is started by
 * the first processor added; it loops, serving one connection at a time, reads the same layout and
 * passes the arguments to every processor that accepts them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using Mirolor.Client.Config;
using Serilog;

namespace Mirolor.Client.Core
{
    /// <summary>
    /// The two sides of the hand-off of a second start's command line to the running client.
    /// </summary>
    static class CommandLineArgsFactory
    {
        /// <summary>
        /// The user name in the pipe name keeps different users on the same machine from exchanging
        /// command lines.
        /// </summary>
        private static readonly PipeCommandLineArgs Channel = new PipeCommandLineArgs("MirolorClient.NET.args." + Environment.UserName);

        /// <summary>
        /// Both properties return the same object, so sender and receiver always agree on the pipe
        /// name.
        /// </summary>
        public static ICommandLineArgsSender SenderInstance => Channel;

        public static ICommandLineArgsReceiver ReceiverInstance => Channel;
    }

    /// <summary>
    /// Sends and receives command lines over a named pipe: the count of arguments, then each one.
    /// The receiving side starts listening when its first processor is added.
    /// </summary>
    class PipeCommandLineArgs : ICommandLineArgsSender, ICommandLineArgsReceiver
    {
        private const int ConnectTimeoutMs = 5000;
        private readonly string pipeName;
        private readonly List<ICommandLineArgsProcessor> processors = new List<ICommandLineArgsProcessor>();

        public PipeCommandLineArgs(string pipeName) => this.pipeName = pipeName;

        public void SendArgs(string[] args)
        {
            using (var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.Out))
            {
                // Throws TimeoutException when nothing listens within 5000 ms.
                pipe.Connect(ConnectTimeoutMs);
                var writer = new BinaryWriter(pipe);
                // BinaryWriter prefixes each string with its length, which is what
                // BinaryReader.ReadString expects.
                writer.Write(args.Length);
                foreach (var arg in args) writer.Write(arg);
                writer.Flush();
            }
        }

        public void AddCommandLineArgsProcessor(ICommandLineArgsProcessor processor)
        {
            lock (processors)
            {
                processors.Add(processor);
                // Only the first processor starts the listener thread; processors added later are
                // picked up by Process.
                if (processors.Count == 1) new Thread(Listen) { IsBackground = true, Name = "command-line-args" }.Start();
            }
        }

        private void Listen()
        {
            while (true)
            {
                try
                {
                    // A new server stream is created for each connection, so each sender gets a
                    // fresh pipe once the previous one is closed.
                    using (var pipe = new NamedPipeServerStream(pipeName, PipeDirection.In))
                    {
                        pipe.WaitForConnection();
                        var reader = new BinaryReader(pipe);
                        var args = new string[reader.ReadInt32()];
                        for (int i = 0; i < args.Length; i++) args[i] = reader.ReadString();
                        Process(args);
                    }
                }
                catch (Exception e)
                {
                    Log.Error(e, "Errore nella ricezione degli argomenti da riga di comando");
                    // The pause keeps a persistent pipe error from spinning the loop.
                    Thread.Sleep(1000);
                }
            }
        }

        private void Process(string[] args)
        {
            ICommandLineArgsProcessor[] current;
            // Processors run on a snapshot, outside the lock, so a slow processor doesn't block
            // AddCommandLineArgsProcessor.
            lock (processors) current = processors.ToArray();
            foreach (var processor in current)
            {
                if (processor.AcceptArgs(args)) processor.ProcessArgs(args);
            }
        }
    }

    /// <summary>
    /// Applies a forwarded command line as the client applies its own at start.
    /// </summary>
    class StartupArgsProcessor : ICommandLineArgsProcessor
    {
        /// <summary>
        /// Accepts any non-null command line, including an empty one.
        /// </summary>
        public bool AcceptArgs(string[] args) => args != null;

        public void ProcessArgs(string[] args) => StartupArgsHelper.HandleStartupArgs(args);
    }
}
