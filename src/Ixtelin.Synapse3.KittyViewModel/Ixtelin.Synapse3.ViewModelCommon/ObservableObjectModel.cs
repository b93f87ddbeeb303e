using System.ComponentModel;

namespace Ixtelin.Synapse3.ViewModelCommon
{
    /// <summary>
    /// Base of the view models and models: raises PropertyChanged for a property's name.
    /// </summary>
    public class ObservableObjectModel : INotifyPropertyChanged
    {
        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Protected Functions
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The type argument is ignored. Only the name matters, and it must match the property's
        /// name for bindings to update.
        /// </summary>
        protected void OnPropertyChanged<T>(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
        #endregion
    }
}
