/*
 * Model for one category name; its setter stores the value through the inherited OnPropertyChanged
 * helper, keyed by a resource property name.
 */
using SimpleWPF.Components;
namespace PluginDesigner.Models
{
    public class Category : ObservableObject
    {
        private string catname;
        public string CatName
        {
            get { return this.catname; }
            set { this.OnPropertyChanged(ref this.catname, value, Res.Strings.CatNameProperty()); }
        }
    }
}
