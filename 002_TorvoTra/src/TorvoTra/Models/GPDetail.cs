/*
 * Holds the details of one plugin and its mode as bindable properties: names and an icon, a
 * version, a description, setup text and five extra strings. Both filling constructors assign
 * every field directly, raising no change notices, and the six-argument form forwards to the full
 * one. After construction, each value changes only through its notifying setter.
 */
using SimpleWPF.Components;

namespace TorvoTra.Models;

public class GPDetail : ObservableObject
{
	private string gpName;

	private string gpIcon;

	private string modeName;

	private string modeType;

	private bool firstLoaded;

	private string linkedTo;

	private string gpVideo;

	private string dip;

	private string eid;

	private string pluginVersion;

	private string pluginDescription;

	private string pluginSetup;

	private string ep1;

	private string ep2;

	private string ep3;

	private string ep4;

	private string ep5;

	/// <summary>
	/// Leaves every string null and FirstLoaded false. The six-argument constructor leaves its
	/// unused strings empty instead, so code that tells them apart has to test for both null and
	/// empty.
	/// </summary>
	public GPDetail()
	{
	}

	/// <summary>
	/// The plugin, its mode and the first-loaded flag; every other value is empty.
	/// </summary>
	public GPDetail(string daGPName, string daGPIcon, string daModeName, string daModeType, string daLinkedTo, bool daFirstLoaded)
		: this(daGPName, daGPIcon, daModeName, daModeType, daLinkedTo, daFirstLoaded, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
	{
	}

	/// <summary>
	/// Arguments are positional and nearly all strings, so a swapped pair still compiles.
	/// daLinkedTo comes before daFirstLoaded here, and daEp1 to daEp5 map to Ep1 to Ep5 in order.
	/// </summary>
	public GPDetail(string daGPName, string daGPIcon, string daModeName, string daModeType, string daLinkedTo, bool daFirstLoaded, string daGPVideo, string daDIP, string daEID, string daPluginVersion, string daPluginDescription, string daPluginSetup, string daEp1, string daEp2, string daEp3, string daEp4, string daEp5)
	{
		gpName = daGPName;
		gpIcon = daGPIcon;
		modeName = daModeName;
		modeType = daModeType;
		linkedTo = daLinkedTo;
		firstLoaded = daFirstLoaded;
		gpVideo = daGPVideo;
		dip = daDIP;
		eid = daEID;
		pluginVersion = daPluginVersion;
		pluginDescription = daPluginDescription;
		pluginSetup = daPluginSetup;
		ep1 = daEp1;
		ep2 = daEp2;
		ep3 = daEp3;
		ep4 = daEp4;
		ep5 = daEp5;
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

	public string ModeName
	{
		get
		{
			return modeName;
		}
		set
		{
			OnPropertyChanged(ref modeName, value, "ModeName");
		}
	}

	public string ModeType
	{
		get
		{
			return modeType;
		}
		set
		{
			OnPropertyChanged(ref modeType, value, "ModeType");
		}
	}

	/// <summary>
	/// The only non-string value; it defaults to false when the parameterless constructor is used.
	/// </summary>
	public bool FirstLoaded
	{
		get
		{
			return firstLoaded;
		}
		set
		{
			OnPropertyChanged(ref firstLoaded, value, "FirstLoaded");
		}
	}

	public string LinkedTo
	{
		get
		{
			return linkedTo;
		}
		set
		{
			OnPropertyChanged(ref linkedTo, value, "LinkedTo");
		}
	}

	public string GPVideo
	{
		get
		{
			return gpVideo;
		}
		set
		{
			OnPropertyChanged(ref gpVideo, value, "GPVideo");
		}
	}

	public string DIP
	{
		get
		{
			return dip;
		}
		set
		{
			OnPropertyChanged(ref dip, value, "DIP");
		}
	}

	public string EID
	{
		get
		{
			return eid;
		}
		set
		{
			OnPropertyChanged(ref eid, value, "EID");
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

	public string PluginSetup
	{
		get
		{
			return pluginSetup;
		}
		set
		{
			OnPropertyChanged(ref pluginSetup, value, "PluginSetup");
		}
	}

	public string Ep1
	{
		get
		{
			return ep1;
		}
		set
		{
			OnPropertyChanged(ref ep1, value, "Ep1");
		}
	}

	public string Ep2
	{
		get
		{
			return ep2;
		}
		set
		{
			OnPropertyChanged(ref ep2, value, "Ep2");
		}
	}

	public string Ep3
	{
		get
		{
			return ep3;
		}
		set
		{
			OnPropertyChanged(ref ep3, value, "Ep3");
		}
	}

	public string Ep4
	{
		get
		{
			return ep4;
		}
		set
		{
			OnPropertyChanged(ref ep4, value, "Ep4");
		}
	}

	public string Ep5
	{
		get
		{
			return ep5;
		}
		set
		{
			OnPropertyChanged(ref ep5, value, "Ep5");
		}
	}
}
