/*
 * Holds one input name as a bindable property; the second constructor sets the field directly, so
 * it raises no change notice.
 */
using SimpleWPF.Components;
namespace TorvoTra.Models
{
	public class AudioType : ObservableObject
	{
		public AudioType()
		{
		}

		public AudioType(string daInputName)
		{
			eInputName = daInputName;
		}

		public string EInputName
		{
			get => eInputName;
			set => OnPropertyChanged(ref eInputName, value, "EInputName");
		}

		private string eInputName;
	}
}
