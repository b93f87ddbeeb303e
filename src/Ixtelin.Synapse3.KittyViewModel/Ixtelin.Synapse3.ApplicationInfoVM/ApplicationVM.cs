using System;
using System.IO;
using Ixtelin.Synapse3.ViewModelCommon;
using Newtonsoft.Json.Linq;

namespace Ixtelin.Synapse3.ApplicationInfoVM
{
    /// <summary>
    /// Tells whether an application is installed: its details file names its executable.
    /// </summary>
    public class ApplicationVM : ObservableObjectModel
    {
        #region Public Property
        public bool IsInstalled { get; }
        #endregion

        #region Constructor
        /// <summary>
        /// A missing file or malformed JSON throws here. A missing ExecutablePath key gives null,
        /// which ExpandEnvironmentVariables rejects.
        /// </summary>
        public ApplicationVM(string applicationDetailsPath)
        {
            var details = JObject.Parse(File.ReadAllText(applicationDetailsPath));
            // Variables such as %ProgramFiles% in the path are expanded before the existence
            // check.
            IsInstalled = File.Exists(Environment.ExpandEnvironmentVariables((string)details["ExecutablePath"]));
        }
        #endregion
    }
}
