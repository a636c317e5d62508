/*
 * Holds the listing details of one plugin as bindable properties: name, icon, author, description,
 * version, a storage location and five extra strings. Each setter raises a change notice named
 * after its property.
 */
using SimpleWPF.Components;

namespace TorvoTra.Models;

public class IPDetail : ObservableObject
{
	private string gpName;

	private string gpIcon;

	private string author;

	private string pluginDescription;

	private string pluginVersion;

	private string pluginS3Location;

	private string e1;

	private string e2;

	private string e3;

	private string e4;

	private string e5;

	/// <summary>
	/// Leaves every field null.
	/// </summary>
	public IPDetail()
	{
	}

	/// <summary>
	/// The parameter order differs from the field order: the location comes fourth and the icon
	/// fifth, before the description. Callers must follow this list rather than the fields.
	/// Assignment is direct and raises no notices.
	/// </summary>
	public IPDetail(string daName, string daAuthor, string daVersion, string daPluginS3Location, string daPluginIcon, string daPluginDesc, string daE1, string daE2, string daE3, string daE4, string daE5)
	{
		gpName = daName;
		author = daAuthor;
		pluginVersion = daVersion;
		pluginS3Location = daPluginS3Location;
		gpIcon = daPluginIcon;
		pluginDescription = daPluginDesc;
		e1 = daE1;
		e2 = daE2;
		e3 = daE3;
		e4 = daE4;
		e5 = daE5;
	}

	public string GPName
	{
		get
		{
			return gpName;
		}
		set
		{
			OnPropertyChanged(ref gpName, value, "GPName");
		}
	}

	public string GPIcon
	{
		get
		{
			return gpIcon;
		}
		set
		{
			OnPropertyChanged(ref gpIcon, value, "GPIcon");
		}
	}

	public string Author
	{
		get
		{
			return author;
		}
		set
		{
			OnPropertyChanged(ref author, value, "Author");
		}
	}

	public string PluginDescription
	{
		get
		{
			return pluginDescription;
		}
		set
		{
			OnPropertyChanged(ref pluginDescription, value, "PluginDescription");
		}
	}

	public string PluginVersion
	{
		get
		{
			return pluginVersion;
		}
		set
		{
			OnPropertyChanged(ref pluginVersion, value, "PluginVersion");
		}
	}

	public string PluginS3Location
	{
		get
		{
			return pluginS3Location;
		}
		set
		{
			OnPropertyChanged(ref pluginS3Location, value, "PluginS3Location");
		}
	}

	public string E1
	{
		get
		{
			return e1;
		}
		set
		{
			OnPropertyChanged(ref e1, value, "E1");
		}
	}

	public string E2
	{
		get
		{
			return e2;
		}
		set
		{
			OnPropertyChanged(ref e2, value, "E2");
		}
	}

	public string E3
	{
		get
		{
			return e3;
		}
		set
		{
			OnPropertyChanged(ref e3, value, "E3");
		}
	}

	public string E4
	{
		get
		{
			return e4;
		}
		set
		{
			OnPropertyChanged(ref e4, value, "E4");
		}
	}

	public string E5
	{
		get
		{
			return e5;
		}
		set
		{
			OnPropertyChanged(ref e5, value, "E5");
		}
	}
}
