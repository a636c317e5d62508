/*
 * Holds one mode type string as a property that raises change notices.
 */
using SimpleWPF.Components;
namespace TorvoTra.Models
{
	public class ModeModel : ObservableObject
	{
		public string ModeType
		{
			get => modeType;
			set => OnPropertyChanged(ref modeType, value, "ModeType");
		}

		private string modeType;
	}
}
