/*
 * A single notifying string property, ETypeID, which stays null until it is set.
 */
using SimpleWPF.Components;



namespace PluginDesigner.Models
{
    public class EActionType : ObservableObject
    {
        private string _eTypeID;
        public string ETypeID
        {
            get { return _eTypeID; }
            set { this.OnPropertyChanged(ref _eTypeID, value); }
        }

    }
}
