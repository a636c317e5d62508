/*
 * Wraps one type identifier string in a property that raises change notices.
 */
using SimpleWPF.Components;
namespace TorvoTra.Models
{
	public class EActionType : ObservableObject
	{
		public string ETypeID
		{
			get => eTypeId;
			set => OnPropertyChanged(ref eTypeId, value, "ETypeID");
		}

		private string eTypeId;
	}
}
