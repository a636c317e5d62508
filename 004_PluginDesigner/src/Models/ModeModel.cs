/*
 * A single notifying ModeType string, the same kind of value GPDetail keeps as ModeType; it stays
 * null until set.
 */
using PluginDesigner.Models;
using SimpleWPF.Components;


namespace PluginDesigner.Models
{
    public class ModeModel : ObservableObject
    {
        private string _modeType;

        public string ModeType
        {
            get { return _modeType; }
            set { this.OnPropertyChanged(ref _modeType, value); }
        }

    }
}
