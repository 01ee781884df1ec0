/*
 * Loads a text file into a text box and speaks it with System.Speech, highlighting each spoken
 * word. A TTSRead records the text handed to the synthesizer and its Offset in the box, so
 * progress positions, which are relative to that text, map back to box positions. Play, Pause and
 * Stop switch the enabled state of the three buttons, and speech completion reuses the Stop
 * handler. ShowReader opens the window through the application dispatcher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Speech.Synthesis;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Mirolor.Client.Ui
{
    /// <summary>
    /// Logica di interazione per TTSReader.xaml
    /// </summary>
    public partial class TTSReader : Window, IDisposable
    {
        private SpeechSynthesizer speaker = new SpeechSynthesizer();
        private TTSRead Current = null;

        public TTSReader(string pathToRead)
        {
            this.InitializeComponent();
            this.TextToRead.Text = File.ReadAllText(pathToRead, Encoding.GetEncoding("ISO-8859-15"));

            var voices = this.speaker.GetInstalledVoices();

            var voicesList = new List<string>();

            foreach (var voice in voices)
            {
                voicesList.Add(voice.VoiceInfo.Name);
            }

            this.VoicesComboBox.ItemsSource = voicesList;

            // With no installed voices the list is empty and nothing is selected.
            if (voicesList.Count > 0)
            {
                this.VoicesComboBox.SelectedIndex = 0;
            }

            // Both handlers go through Dispatcher.Invoke because they touch controls.
            this.speaker.SpeakProgress += this.Speaker_SpeakProgress;
            this.speaker.SpeakCompleted += this.Speaker_SpeakCompleted;
            this.Topmost = true;
        }

        private void Speaker_SpeakCompleted(object sender, SpeakCompletedEventArgs e)
        {
            // Passes null event args, which StopButton_Click does not read.
            this.Dispatcher.Invoke(new Action(() => this.StopButton_Click(this, null)));
        }

        private void Speaker_SpeakProgress(object sender, SpeakProgressEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (this.Current != null)
                {
                    // Example: a read starting at caret 120 with CharacterPosition 5 and
                    // CharacterCount 4 selects box characters 125 to 128. After Stop, Current is
                    // null, so late progress events are ignored.
                    this.SelectText(this.Current.Offset + e.CharacterPosition, e.CharacterCount);
                }
            }));
        }

        private void SelectText(int start, int length)
        {
            // Focus is taken so that the selection is drawn as a highlight.
            this.TextToRead.Focus();
            this.TextToRead.Select(start, length);
        }

        private void PlayButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A paused read resumes where it stopped. Otherwise a new read is built from the
                // current selection or caret, and it replaces any earlier speech.
                if (this.Current != null && this.Current.Paused == true)
                {
                    this.speaker.Resume();
                }
                else
                {
                    this.Current = this.CreateNewRead();
                    // Cancels pending speech first, so an old read is not left queued ahead of the
                    // new one.
                    this.speaker.SpeakAsyncCancelAll();
                    this.speaker.SelectVoice(this.VoicesComboBox.SelectedItem as string);
                    this.speaker.SpeakAsync(this.Current.Text);
                }

                // Current is non-null here on both branches.
                this.Current.Paused = false;
            }
            finally
            {
                this.PlayButton.IsEnabled = false;
                this.PauseButton.IsEnabled = true;
                this.StopButton.IsEnabled = true;
            }
        }

        private TTSRead CreateNewRead()
        {
            var newRead = new TTSRead();
            var selectedText = this.TextToRead.SelectedText;

            // A selection wins over the caret, and a whitespace-only selection falls through to
            // the caret case. With the caret at 0, the whole text is read with Offset left at 0.
            if (!String.IsNullOrWhiteSpace(selectedText) && selectedText.Length > 0)
            {
                newRead.Offset = this.TextToRead.SelectionStart;
                newRead.Text = selectedText;
            }
            else if (this.TextToRead.CaretIndex > 0)
            {
                newRead.Offset = this.TextToRead.CaretIndex;
                // Example: caret 10 in a 50-character text reads the last 40 characters with
                // Offset 10.
                newRead.Text = this.TextToRead.Text.Substring(newRead.Offset);
            }
            else
            {
                newRead.Text = this.TextToRead.Text;
            }

            return newRead;
        }

        private void PauseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(this.Current != null)
                {
                    // The current highlight is captured before pausing and reapplied afterwards.
                    var start = this.TextToRead.SelectionStart;
                    var length = this.TextToRead.SelectionLength;

                    this.Current.Paused = true;
                    this.speaker.Pause();

                    this.SelectText(start, length);
                }
            }
            finally
            {
                this.PlayButton.IsEnabled = true;
                this.PauseButton.IsEnabled = false;
                this.StopButton.IsEnabled = true;
            }
        }

        private void StopButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.speaker.SpeakAsyncCancelAll();
                // Clearing Current makes the next Play start a new read instead of resuming.
                this.Current = null;
            }
            finally
            {
                this.PlayButton.IsEnabled = true;
                this.PauseButton.IsEnabled = false;
                this.StopButton.IsEnabled = false;

                this.PlayButton.Focus();
                // Removes the word highlight.
                this.TextToRead.Select(0, 0);
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.speaker?.SpeakAsyncCancelAll();
        }

        #region IDisposable Support

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer passes false, so on that path nothing is touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                this.speaker?.SpeakAsyncCancelAll();
                this.speaker.Dispose();
                this.speaker = null;
            }
        }

        ~TTSReader()
        {
            this.Dispose(false);
        }

        #endregion IDisposable Support

        public static void ShowReader(string pathToRead)
        {
            // Dispatcher.Invoke lets callers on any thread open the window, which is shown
            // non-modally.
            Application.Current.Dispatcher.Invoke(new Action(() => new TTSReader(pathToRead).Show()));
        }
    }

    /// <summary>
    /// One spoken request: the text given to the synthesizer, the position of its first character
    /// in the text box, and whether it is paused.
    /// </summary>
    internal class TTSRead
    {
        public Boolean Paused { get; set; }

        public int Offset { get; set; }

        public string Text { get; set; }
    }
}
