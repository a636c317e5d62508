/*
 * Holds one category name as a property whose setter raises a change notice through the base
 * class.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SimpleWPF.Components;

namespace TorvoTra.Models;

public class Category : ObservableObject
{
	private string catName;

	public string CatName
	{
		get
		{
			return catName;
		}
		set
		{
			OnPropertyChanged(ref catName, value, "CatName");
		}
	}
}
