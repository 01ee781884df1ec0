/*
 * View model for the configuration window, holding editable copies of the client configuration in
 * sections: startup, upload folders, printers, external commands and advanced settings. InitConfig
 * copies values from IClientConfiguration into observable properties and wrapper objects, then
 * clears IsModified. Any later edit to a property, a collection or a child wrapper sets
 * IsModified, and that re-queries SaveCommand. DoSave writes each section back in a fixed order,
 * persists the configuration, then reloads everything so the view shows the stored values. The
 * wrapper classes below convert single items between configuration types and bindable objects.
 */
using Microsoft.Win32;
using Ookii.Dialogs.Wpf;
using Serilog;
using Mirolor.Client.Config;
using Mirolor.Client.Config.Server;
using Mirolor.Client.Properties;
using Mirolor.Utils;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Mirolor.Client.Ui
{
    internal class ConfigurationViewModel : ObservableView
    {
        #region Fields

        private readonly IClientConfiguration clientConfiguration;

        private bool avvioSgdAutoStartEnabled;

        private string avvioSgdMainApplicationName;

        public ObservableCollection<ObservableUploadFolder> UploadFolders { get; } =  new ObservableCollection<ObservableUploadFolder>();

        public ObservableCollection<ObservablePrinter> Printers { get; } = new ObservableCollection<ObservablePrinter>();

        public CustomCommandConfig PhoneCallConfig { get; } = new CustomCommandConfig();
        public CustomCommandConfig EsignConfig { get; } = new CustomCommandConfig(specificFilter: "Eseguibile eSign (esign.exe)|esign.exe");
        public CustomCommandConfig TtsConfig { get; } = new CustomCommandConfig();

        public ConfigurationViewModel(IClientConfiguration clientConfiguration)
        {
            this.clientConfiguration = clientConfiguration;

            // Save is enabled only while there are unsaved edits; the lambda ignores the command
            // parameter.
            SaveCommand = new DelegateCommand(DoSave, (p) => IsModified);
            // WPF does not re-query CanExecute on its own, so every Modified notification raises
            // CanExecuteChanged on SaveCommand.
            Modified += (e, a) => SaveCommand.InvokeCanExecuteChanged();

            // Add, remove, insert and clear all mark the model modified, including the Clear/Add
            // done during initialisation, which is why InitConfig resets the flag afterwards.
            UploadFolders.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler((e, a) => IsModified = true);
            AddFolderCommand = new DelegateCommand(DoAddFolderCommand);
            RegenerateFoldersCommand = new DelegateCommand(DoRegenerateDefaultFolders);
            DeleteFolderCommand = new DelegateCommand(DoDeleteSelectedFolders);

            Printers.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler((e, a) => IsModified = true);

            // Edits inside the three external-command blocks bubble up as a modification of the
            // whole model.
            PhoneCallConfig.Modified += new PropertyChangedEventHandler((e, a) => IsModified = true);
            EsignConfig.Modified += new PropertyChangedEventHandler((e, a) => IsModified = true);
            TtsConfig.Modified += new PropertyChangedEventHandler((e, a) => IsModified = true);

            InitConfig();
        }

        private void InitConfig()
        {
            InitConfigAvvio();
            InitConfigUploadFolders();
            InitConfigPrinters();
            InitConfigExt();
            InitConfigAdv();

            // Every init step runs property setters and collection events that set IsModified to
            // true, so the freshly loaded state is marked clean only here, after all sections.
            IsModified = false;
        }

        private void InitConfigAvvio()
        {
            AvvioSgdAutoStartEnabled = clientConfiguration.SgdAutostartMainApplication;
            AvvioSgdMainApplicationName = clientConfiguration.SgdMainApplicationName;
        }

        /// <summary>
        /// When autostart is off, the stored application name is always cleared, whatever the field
        /// holds.
        /// </summary>
        private void SaveConfigAvvio()
        {
            if (AvvioSgdAutoStartEnabled)
            {
                clientConfiguration.SgdAutostartMainApplication = true;
                clientConfiguration.SgdMainApplicationName = AvvioSgdMainApplicationName;
            }
            else
            {
                clientConfiguration.SgdAutostartMainApplication = false;
                clientConfiguration.SgdMainApplicationName = null;
            }
        }

        public bool AvvioSgdAutoStartEnabled
        {
            get => avvioSgdAutoStartEnabled;
            set
            {
                SetProperty(ref avvioSgdAutoStartEnabled, value);
                // Enabling autostart with a blank name fills in "Mirolor Studio"; disabling it
                // empties the name. For example, ticking the box with no name selected shows
                // "Mirolor Studio", and unticking it sets the name to null.
                if (AvvioSgdAutoStartEnabled && string.IsNullOrWhiteSpace(AvvioSgdMainApplicationName))
                {
                    AvvioSgdMainApplicationName = "Mirolor Studio";
                }
                else if (!AvvioSgdAutoStartEnabled)
                {
                    AvvioSgdMainApplicationName = null;
                }
            }
        }

        public string AvvioSgdMainApplicationName
        {
            get => avvioSgdMainApplicationName;
            set => SetProperty(ref avvioSgdMainApplicationName, value);
        }

        private void InitConfigUploadFolders()
        {
            InitConfigUploadFolders(clientConfiguration.UploadFolders);
        }


        /// <summary>
        /// Rebuilds the list from scratch and hooks each wrapper's Modified event. The wrapper
        /// built from an UploadFolder starts clean, but the Clear/Add calls still mark this model
        /// modified.
        /// </summary>
        private void InitConfigUploadFolders(System.Collections.Generic.ICollection<UploadFolder> toInit)
        {
            UploadFolders.Clear();
            foreach (UploadFolder fold in toInit)
            {
                var o = new ObservableUploadFolder(fold);
                o.Modified += (e, a) => IsModified = true;
                UploadFolders.Add(o);
            }
        }

        private void SaveConfigUploadFolders()
        {
            // A HashSet is used, so folders that compare equal under UploadFolder's equality are
            // stored only once.
            var toSave = new System.Collections.Generic.HashSet<UploadFolder>();
            foreach (ObservableUploadFolder f in UploadFolders)
            {
                toSave.Add(f.ToUploadFolder());
            }
            clientConfiguration.UploadFolders = toSave;
        }

        public DelegateCommand DeleteFolderCommand { get; private set; }

        private void DoDeleteSelectedFolders(object obj)
        {
            // Materialised first because removing items from the ObservableCollection while
            // enumerating it would throw.
            var toDelete = UploadFolders.Where(f => f.IsSelected).ToList();

            foreach (ObservableUploadFolder f in toDelete)
            {
                UploadFolders.Remove(f);
            }
        }

        public DelegateCommand RegenerateFoldersCommand { get; private set; }

        /// <summary>
        /// Replaces the current list with the defaults in memory only; the collection events mark
        /// the model modified, and nothing is stored until Save.
        /// </summary>
        private void DoRegenerateDefaultFolders(object obj)
        {
            InitConfigUploadFolders(UploadFolder.GetDefaultFolders());
        }

        public DelegateCommand AddFolderCommand { get; private set; }

        /// <summary>
        /// The chosen folder must be empty, must not match an existing entry, and must not stand in
        /// the IsSubpathOf relation to one. Each rejection is thrown as an ArgumentException and
        /// shown and logged through ShowError. An accepted folder is inserted at the top with type
        /// Generico.
        /// </summary>
        private void DoAddFolderCommand(object obj)
        {
            try
            {
                VistaFolderBrowserDialog dialog = new VistaFolderBrowserDialog
                {
                    Description = Resources.TitleConfigSelectedFolder,
                    UseDescriptionForTitle = true
                };
                // ShowDialog returns a nullable bool, so cancelling or closing the dialog adds
                // nothing.
                if (dialog.ShowDialog() == true)
                {
                    string newFolder = dialog.SelectedPath;

                    if (FileUtils.IsDirectoryEmpty(newFolder))
                    {
                        foreach (ObservableUploadFolder ff in UploadFolders)
                        {
                            if (FileUtils.IsEquals(newFolder, ff.FolderPath))
                            {
                                throw new ArgumentException(Resources.ErrConfigUploadAlreadyPresent);
                            }
                            if (FileUtils.IsSubpathOf(newFolder, ff.FolderPath))
                            {
                                throw new ArgumentException(Resources.ErrConfigUploadIsSubfolder);
                            }
                        }

                        var uploadFolder = new ObservableUploadFolder(dialog.SelectedPath, FileType.Generico);
                        uploadFolder.Modified += (e, a) => IsModified = true;
                        UploadFolders.Insert(0, uploadFolder);
                    }
                    else
                    {
                        throw new ArgumentException(Resources.ErrConfigUploadFolderEmpty);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void InitConfigPrinters()
        {
            Printers.Clear();
            foreach (Printer p in clientConfiguration.Printers)
            {
                var o = new ObservablePrinter(p);
                o.Modified += (e, a) => IsModified = true;
                // Keeps at most one default printer: when one becomes default, every other
                // default is cleared.
                o.PropertyChanged += (e, a) =>
                {
                    // Reacts only when a printer turns default, so the notifications raised by
                    // UnsetIsDefault do not start the loop again.
                    if (a.PropertyName == nameof(ObservablePrinter.IsDefault) && ((ObservablePrinter)e).IsDefault)
                    {
                        ObservablePrinter pp = (ObservablePrinter)e;

                        foreach (ObservablePrinter pother in Printers)
                        {
                            // Equality is by printer id, so the printer that just became default
                            // is skipped.
                            if (!pother.Equals(pp))
                            {
                                if (pother.IsDefault)
                                {
                                    // Notifies the view without marking the model modified; the
                                    // handler then sees a printer that is no longer default.
                                    pother.UnsetIsDefault();
                                }
                            }
                        }
                    }
                };
                Printers.Add(o);
            }
        }

        /// <summary>
        /// ToPrinter throws on a bad delay; the error reaches DoSave, which shows it and saves
        /// nothing, so the edits stay in the window.
        /// </summary>
        private void SaveConfigPrinters()
        {
            try
            {
                var toSave = new System.Collections.Generic.List<Printer>();
                foreach (ObservablePrinter p in Printers)
                {
                    // The list is assigned only after every printer converts, so one failure
                    // leaves Printers unchanged, although DoSave has already written the startup
                    // and folder sections to clientConfiguration.
                    toSave.Add(p.ToPrinter());
                }
                clientConfiguration.Printers = toSave;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A null or blank stored command loads as "not custom". Each block's own flag is reset
        /// after loading, and the model-wide flag is reset later in InitConfig.
        /// </summary>
        private void InitConfigExt()
        {
            PhoneCallConfig.SetCustomCommand(clientConfiguration.PhoneCallCommand);
            PhoneCallConfig.IsModified = false;

            EsignConfig.SetCustomCommand(clientConfiguration.ESignPath);
            EsignConfig.IsModified = false;

            TtsConfig.SetCustomCommand(clientConfiguration.TextToSpeechCommand);
            TtsConfig.IsModified = false;
        }

        private void SaveConfigExt()
        {
            // A block that is not custom saves null, which SetCustomCommand reads back as "not
            // custom" on the next load.
            PhoneCallConfig.DoSave(cmd => clientConfiguration.PhoneCallCommand = cmd);

            EsignConfig.DoSave(cmd => clientConfiguration.ESignPath = cmd);

            TtsConfig.DoSave(cmd => clientConfiguration.TextToSpeechCommand = cmd);
        }

        private bool advDebugEnabled;
        private string advSgdUri;
        private string advSippBrokerUrl;
        private bool advDezipOnSave;
        private string advClientActivationCode;
        private bool advCloudServerType;
        private string advCloudNxServerList;

        public bool AdvDebugEnabled
        {
            get => advDebugEnabled;
            set => SetProperty(ref advDebugEnabled, value);
        }
        public string AdvSgdUri
        {
            get => advSgdUri;
            set => SetProperty(ref advSgdUri, value);
        }
        public string AdvSippBrokerUrl
        {
            get => advSippBrokerUrl;
            set => SetProperty(ref advSippBrokerUrl, value);
        }
        public bool AdvDezipOnSave
        {
            get => advDezipOnSave;
            set => SetProperty(ref advDezipOnSave, value);
        }
        public string AdvClientActivationCode
        {
            get => advClientActivationCode;
            set => SetProperty(ref advClientActivationCode, value);
        }
        public bool AdvCloudServerType
        {
            get => advCloudServerType;
            set => SetProperty(ref advCloudServerType, value);
        }
        public string AdvCloudNxServerList
        {
            get => advCloudNxServerList;
            set => SetProperty(ref advCloudNxServerList, value);
        }

        /// <summary>
        /// Only the exact value "nx" sets the cloud flag; on save a cleared flag is written as
        /// "sgd", so any other stored value comes back as "sgd". A null server list shows as empty
        /// text, and entries are joined as "a, b".
        /// </summary>
        private void InitConfigAdv()
        {
            AdvDebugEnabled = clientConfiguration.DebugEnabled;
            AdvSippBrokerUrl = clientConfiguration.SippBrokerUrl;
            AdvSgdUri = clientConfiguration.SgdUrl.ToString();
            AdvDezipOnSave = clientConfiguration.AutoDezipOnSave;
            AdvClientActivationCode = clientConfiguration.ClientActivationCode;
            AdvCloudServerType = clientConfiguration.CloudServerType == "nx";
            AdvCloudNxServerList = string.Join(", ", clientConfiguration.CloudNxServerList ?? new string[] { });
        }

        private void SaveConfigAdv()
        {
            clientConfiguration.DebugEnabled = AdvDebugEnabled;
            clientConfiguration.SippBrokerUrl = AdvSippBrokerUrl;
            // Empty or malformed text throws here. DoSave shows the error, and the sections
            // assigned before this line stay set on clientConfiguration without being persisted.
            clientConfiguration.SgdUrl = new Uri(AdvSgdUri);
            clientConfiguration.AutoDezipOnSave = AdvDezipOnSave;
            clientConfiguration.ClientActivationCode = AdvClientActivationCode;
            clientConfiguration.CloudServerType = AdvCloudServerType ? "nx" : "sgd";
            // The edited list is split on commas; the ", " separator used at load time relies on
            // StringUtils.SplitAsList for any trimming.
            clientConfiguration.CloudNxServerList = StringUtils.SplitAsList(AdvCloudNxServerList, ",");
        }

        public DelegateCommand SaveCommand { get; private set; }

        /// <summary>
        /// The sections are written in order, then persisted and confirmed. Reloading afterwards
        /// shows normalised values such as "sgd" and clears IsModified. Any exception stops the
        /// sequence before SaveConfiguration and is reported.
        /// </summary>
        private void DoSave(object obj)
        {
            try
            {
                SaveConfigAvvio();
                SaveConfigUploadFolders();
                SaveConfigPrinters();
                SaveConfigExt();
                SaveConfigAdv();
                clientConfiguration.SaveConfiguration();
                ((App)Application.Current).ShowInfo("Configurazione", Resources.MsgConfigSalvata);
                InitConfig();
                IsModified = false;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        #endregion Fields

        #region utils

        /// <summary>
        /// Logs by default, then shows only the exception message to the user.
        /// </summary>
        private void ShowError(Exception ex, bool log = true)
        {
            if (log)
            {
                Log.Error(ex, "Errore imprevisto in modifica configurazione");
            }
            ((App)Application.Current).ShowError("Errore", ex.Message);
        }

        #endregion utils
    }

    /// <summary>
    /// Bindable copy of one upload folder. Construction from an UploadFolder clears IsModified,
    /// because the setters in the other constructor mark it. IsSelected does not count as an edit,
    /// so ticking rows for deletion does not enable Save.
    /// </summary>
    internal class ObservableUploadFolder : ObservableView
    {
        public ObservableUploadFolder(UploadFolder fold) : this(fold.FolderPath, fold.Type)
        {
            IsModified = false;
        }

        public ObservableUploadFolder(string path, FileType type)
        {
            this.FolderPath = path;
            this.Type = type;
        }

        private string folderPath;
        private FileType type;
        private bool isSelected;

        public string FolderPath
        {
            get => folderPath;
            set => SetProperty(ref folderPath, value);
        }

        public FileType Type
        {
            get => type;
            set => SetProperty(ref type, value);
        }

        public bool IsSelected
        {
            get => isSelected;
            set => SetProperty(ref isSelected, value, notifyModified: false);
        }

        public UploadFolder ToUploadFolder()
        {
            return new UploadFolder(FolderPath, Type);
        }
    }

    /// <summary>
    /// Same wrapper pattern for a client version: built from a ClientVersion it starts unmodified,
    /// and ToClientVersion copies the three fields back.
    /// </summary>
    internal class ObservableClientVersion : ObservableView
    {
        public ObservableClientVersion(ClientVersion cv) : this(cv.Client, cv.Machine, cv.Version)
        {
            IsModified = false;
        }

        public ObservableClientVersion(string client, string machine, string version)
        {
            this.Client = client;
            this.Machine = machine;
            this.Version = version;
        }

        private string client;
        private string machine;
        private string version;

        public string Client
        {
            get => client;
            set => SetProperty(ref client, value);
        }

        public string Machine
        {
            get => machine;
            set => SetProperty(ref machine, value);
        }

        public string Version
        {
            get => version;
            set => SetProperty(ref version, value);
        }

        public ClientVersion ToClientVersion()
        {
            return new ClientVersion(Client, Machine, Version);
        }
    }

    /// <summary>
    /// Same wrapper pattern for a version summary with its count; ToRiepilogoVersione rebuilds the
    /// source type from the edited values.
    /// </summary>
    internal class ObservableRiepilogoVersione : ObservableView
    {
        public ObservableRiepilogoVersione(RiepilogoVersione rv) : this(rv.Versione, rv.Numero)
        {
            IsModified = false;
        }

        public ObservableRiepilogoVersione(string versione, int numero)
        {
            this.Versione = versione;
            this.Numero = numero;
        }

        private string versione;
        private int numero;

        public string Versione
        {
            get => versione;
            set => SetProperty(ref versione, value);
        }

        public int Numero
        {
            get => numero;
            set => SetProperty(ref numero, value);
        }

        public RiepilogoVersione ToRiepilogoVersione()
        {
            return new RiepilogoVersione(Versione, Numero);
        }
    }

    /// <summary>
    /// Bindable copy of a printer. Identity is the readonly id, used by Equals, GetHashCode and
    /// ToPrinter, so renaming never changes which printer an entry refers to.
    /// </summary>
    internal class ObservablePrinter : ObservableView
    {
        private readonly string id;
        private string name;
        private string customName;
        private bool isDefault;
        private string autoPrintTimeout;
        public bool isAutoPrint;
        private bool isHidden;

        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        public string CustomName
        {
            get => customName;
            set => SetProperty(ref customName, value);
        }

        public bool IsDefault
        {
            get => isDefault;
            set => SetProperty(ref isDefault, value);
        }

        public string AutoPrintTimeout
        {
            get => autoPrintTimeout;
            set => SetProperty(ref autoPrintTimeout, value);
        }

        public bool IsAutoPrint
        {
            get => isAutoPrint;
            set
            {
                SetProperty(ref isAutoPrint, value);
                // Turning auto-print off also clears the delay, so a stale timeout is not kept.
                if (!IsAutoPrint)
                {
                    AutoPrintTimeout = null;
                }
            }
        }

        public bool IsHidden
        {
            get => isHidden;
            set => SetProperty(ref isHidden, value);
        }

        public ObservablePrinter(Printer printer)
        {
            this.id = printer.Id;
            this.Name = printer.Name;
            this.CustomName = printer.CustomName;

            this.IsDefault = printer.IsDefault;

            // Auto-print is set before the timeout because the IsAutoPrint setter clears the
            // timeout whenever the value is false. The timeout is formatted in the invariant
            // culture to match the parse in ToPrinter.
            this.IsAutoPrint = printer.IsAutoPrint;
            this.AutoPrintTimeout = printer.AutoPrintTimeout?.ToString(System.Globalization.CultureInfo.InvariantCulture);

            this.IsHidden = printer.IsHidden;

            IsModified = false;
        }

        /// <summary>
        /// A blank delay becomes null; otherwise int.Parse throws for text such as "5s" or for
        /// values out of int range. With auto-print on, a missing delay throws ErrConfigPrintDelay.
        /// For example, "30" gives 30, and auto-print on with "" throws.
        /// </summary>
        public Printer ToPrinter()
        {
            int? pAutoPrintTimeout;
            if (string.IsNullOrWhiteSpace(AutoPrintTimeout))
            {
                pAutoPrintTimeout = null;
            }
            else
            {
                pAutoPrintTimeout = int.Parse(AutoPrintTimeout, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (IsAutoPrint && pAutoPrintTimeout == null)
            {
                throw new ArgumentException(Resources.ErrConfigPrintDelay);
            }

            return new Printer(id)
            {
                Name = Name,
                CustomName = CustomName,
                IsDefault = IsDefault,
                AutoPrintTimeout = pAutoPrintTimeout,
                IsHidden = IsHidden
            };
        }

        public override bool Equals(object obj)
        {
            // Only another ObservablePrinter of the same runtime type with the same id counts as
            // equal.
            if (obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }
            else
            {
                ObservablePrinter other = (ObservablePrinter)obj;
                return this.id == other.id;
            }
        }

        public override int GetHashCode()
        {
            return this.id.GetHashCode();
        }

        internal void UnsetIsDefault()
        {
            // The property name is passed explicitly, otherwise CallerMemberName would report
            // "UnsetIsDefault" and the binding for IsDefault would not refresh.
            SetProperty(ref isDefault, false, nameof(IsDefault), notifyModified: false);
        }
    }

    /// <summary>
    /// Editable "use a custom command or path" setting. IsCustom gates both the stored value and
    /// the browse command, and DoSave hands the result to a caller-supplied setter.
    /// </summary>
    internal class CustomCommandConfig : ObservableView
    {
        private bool isCustom;
        private string customCommand;
        private readonly string specificFilter;

        public bool IsCustom
        {
            get => isCustom;
            set
            {
                SetProperty(ref isCustom, value);
                if (!IsCustom)
                {
                    CustomCommand = null;
                }
            }
        }

        public string CustomCommand
        {
            get => customCommand;
            set => SetProperty(ref customCommand, value);
        }

        public DelegateCommand SelectCommand { get; private set; }

        public CustomCommandConfig() : this(null)
        {
        }

        public CustomCommandConfig(string specificFilter)
        {
            if (specificFilter != null)
            {
                // A caller filter gets an all-files option appended; for eSign this gives
                // "Eseguibile eSign (esign.exe)|esign.exe|Tutti i file|*.*".
                this.specificFilter = specificFilter + "|Tutti i file|*.*";
            }
            else
            {
                this.specificFilter = "Eseguibili(.exe) | *.exe | Tutti i file| *.*";
            }
            // Browsing is enabled only in custom mode, and every Modified notification re-queries
            // it.
            SelectCommand = new DelegateCommand(DoSelect, (a) => IsCustom);
            Modified += (e, a) => SelectCommand.InvokeCanExecuteChanged();
        }

        /// <summary>
        /// A null or blank command switches custom mode off, and that setter already clears the
        /// command.
        /// </summary>
        public void SetCustomCommand(string command)
        {
            if (string.IsNullOrWhiteSpace(command))
            {
                this.IsCustom = false;
                this.CustomCommand = null;
            }
            else
            {
                this.IsCustom = true;
                this.CustomCommand = command;
            }
        }

        private void DoSelect(object obj)
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = specificFilter
            };
            if (dialog.ShowDialog() == true)
            {
                CustomCommand = dialog.FileName;
            }
        }

        public void DoSave(Action<string> onSave)
        {
            if (IsCustom)
            {
                onSave(CustomCommand);
            }
            else
            {
                onSave(null);
            }
        }
    }
}
