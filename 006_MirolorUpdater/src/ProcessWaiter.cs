/*
 * Blocks until every listed process whose main module path equals the given string has exited,
 * then waits a fixed delay. The process list comes from a delegate that defaults to
 * Process.GetProcesses.
 */
using System;
using System.Threading.Tasks;
using System.Diagnostics;

namespace Mirolor.Updater {
	internal interface IProcessWaiter {
		void WaitForProcess( string processName );
	}

	internal delegate Process[] ProcessesRetriever();

	internal class ProcessWaiter : IProcessWaiter {

		private readonly ProcessesRetriever retriever;

		public ProcessWaiter()
			: this(new ProcessesRetriever(Process.GetProcesses)) {

		}

		public ProcessWaiter( ProcessesRetriever retriever ) {
			this.retriever = retriever ?? throw new System.ArgumentNullException(nameof(retriever));
		}

		public void WaitForProcess( string processName ) {
			var processList = retriever();

			foreach (var process in processList) {
				try {
					// Reading MainModule can throw for processes that cannot be inspected. Those
					// are logged and skipped. The test is an exact, case-sensitive full-path
					// match.
					if (process.MainModule.FileName == processName)
						process.WaitForExit();

				} catch (Exception exc) {
					System.Diagnostics.Debug.WriteLine(exc.Message);
				}
			}

			//aspetta 10 secondi per esser sicuro che il processo sia tutto uscito
			Task.Delay(TimeSpan.FromSeconds(10)).Wait();
		}
	}
}
