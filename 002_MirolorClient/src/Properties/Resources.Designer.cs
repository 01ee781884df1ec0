namespace Mirolor.Client.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Mirolor.Client.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ErrCnsGenericError {
            get {
                return ResourceManager.GetString("ErrCnsGenericError", resourceCulture);
            }
        }
        
        internal static string ErrCnsNoReaders {
            get {
                return ResourceManager.GetString("ErrCnsNoReaders", resourceCulture);
            }
        }
        
        internal static string ErrConfigPrintDelay {
            get {
                return ResourceManager.GetString("ErrConfigPrintDelay", resourceCulture);
            }
        }
        
        internal static string ErrConfigUploadAlreadyPresent {
            get {
                return ResourceManager.GetString("ErrConfigUploadAlreadyPresent", resourceCulture);
            }
        }
        
        internal static string ErrConfigUploadFolderEmpty {
            get {
                return ResourceManager.GetString("ErrConfigUploadFolderEmpty", resourceCulture);
            }
        }
        
        internal static string ErrConfigUploadIsSubfolder {
            get {
                return ResourceManager.GetString("ErrConfigUploadIsSubfolder", resourceCulture);
            }
        }
        
        internal static string ErrEsignNotFound {
            get {
                return ResourceManager.GetString("ErrEsignNotFound", resourceCulture);
            }
        }
        
        internal static string ErrFedraNotFound {
            get {
                return ResourceManager.GetString("ErrFedraNotFound", resourceCulture);
            }
        }
        
        internal static string ErrMailAuthFailed {
            get {
                return ResourceManager.GetString("ErrMailAuthFailed", resourceCulture);
            }
        }
        
        internal static string ErrNonSyncTime {
            get {
                return ResourceManager.GetString("ErrNonSyncTime", resourceCulture);
            }
        }
        
        internal static string ErrNxAnotherActiveInstance {
            get {
                return ResourceManager.GetString("ErrNxAnotherActiveInstance", resourceCulture);
            }
        }
        
        internal static string ErrNxFailedToSaveNXS {
            get {
                return ResourceManager.GetString("ErrNxFailedToSaveNXS", resourceCulture);
            }
        }
        
        internal static string ErrNxInstallationNotFound {
            get {
                return ResourceManager.GetString("ErrNxInstallationNotFound", resourceCulture);
            }
        }
        
        internal static string ErrNxNoAvailableServer {
            get {
                return ResourceManager.GetString("ErrNxNoAvailableServer", resourceCulture);
            }
        }
        
        internal static string ErrNxNoTemplateFound {
            get {
                return ResourceManager.GetString("ErrNxNoTemplateFound", resourceCulture);
            }
        }
        
        internal static string ErrNxUnableToReadNXSFile {
            get {
                return ResourceManager.GetString("ErrNxUnableToReadNXSFile", resourceCulture);
            }
        }
        
        internal static string ErrNxUnsupportedOS {
            get {
                return ResourceManager.GetString("ErrNxUnsupportedOS", resourceCulture);
            }
        }
        
        internal static string ErrOperationCancelledByUser {
            get {
                return ResourceManager.GetString("ErrOperationCancelledByUser", resourceCulture);
            }
        }
        
        internal static string ErrPasswordNotValid {
            get {
                return ResourceManager.GetString("ErrPasswordNotValid", resourceCulture);
            }
        }
        
        internal static string ErrSignTimeout {
            get {
                return ResourceManager.GetString("ErrSignTimeout", resourceCulture);
            }
        }
        
        internal static string ErrUsernameNotValid {
            get {
                return ResourceManager.GetString("ErrUsernameNotValid", resourceCulture);
            }
        }
        
        internal static string MsgConfigSalvata {
            get {
                return ResourceManager.GetString("MsgConfigSalvata", resourceCulture);
            }
        }
        
        internal static string MsgSessionTransferred {
            get {
                return ResourceManager.GetString("MsgSessionTransferred", resourceCulture);
            }
        }
        
        internal static string TitleConfigSelectedFolder {
            get {
                return ResourceManager.GetString("TitleConfigSelectedFolder", resourceCulture);
            }
        }
    }
}
