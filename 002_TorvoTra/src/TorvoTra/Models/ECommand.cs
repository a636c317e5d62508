/*
 * Holds the data for one command as bindable properties: text fields, on/off flags, three button
 * assignments and an ordered list of nested EAction steps. Every setter hands its backing field by
 * reference to the base OnPropertyChanged along with a literal property name. A renamed property
 * therefore needs its string changed too, or bindings stop hearing about it. No property checks or
 * derives from another, and callers set each value independently.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using SimpleWPF.Components;

namespace TorvoTra.Models;

public class ECommand : ObservableObject
{
	/// <summary>
	/// One step of a command. EType and EValue are free text, EHold and ERepeat are integers that
	/// start at 0, and KeyLock, Flag1 and Flag2 start as null.
	/// </summary>
	public class EAction : ObservableObject
	{
		private string eType;

		private string eValue;

		private int eHold;

		private int eRepeat;

		private string keyLock;

		private string flag1;

		private string flag2;

		public string EType
		{
			get
			{
				return eType;
			}
			set
			{
				OnPropertyChanged(ref eType, value, "EType");
			}
		}

		public string EValue
		{
			get
			{
				return eValue;
			}
			set
			{
				OnPropertyChanged(ref eValue, value, "EValue");
			}
		}

		public int EHold
		{
			get
			{
				return eHold;
			}
			set
			{
				OnPropertyChanged(ref eHold, value, "EHold");
			}
		}

		public int ERepeat
		{
			get
			{
				return eRepeat;
			}
			set
			{
				OnPropertyChanged(ref eRepeat, value, "ERepeat");
			}
		}

		public string KeyLock
		{
			get
			{
				return keyLock;
			}
			set
			{
				OnPropertyChanged(ref keyLock, value, "KeyLock");
			}
		}

		public string Flag1
		{
			get
			{
				return flag1;
			}
			set
			{
				OnPropertyChanged(ref flag1, value, "Flag1");
			}
		}

		public string Flag2
		{
			get
			{
				return flag2;
			}
			set
			{
				OnPropertyChanged(ref flag2, value, "Flag2");
			}
		}
	}

	private string spknCmd;

	private string cat;

	private bool simCmd;

	private string partof;

	private bool hasSimCmds;

	/// <summary>
	/// This is a separate flag: assigning RevCmd or RevMp3 does not change it.
	/// </summary>
	private bool hasRevCmd;

	private bool isOppositeCmd;

	private string revCmd;

	private string revMp3;

	private bool hasChangeMode;

	private string modeToChangeTo;

	private bool hasRevAction;

	private string descrip;

	private string critNotes;

	private bool hasCBB;

	private string xBoxButton;

	private string joy1Button;

	private string joy2Button;

	private string btnType;

	/// <summary>
	/// Stays null until a caller assigns a collection, so code that adds steps has to create one
	/// first.
	/// </summary>
	private ObservableCollection<ECommand.EAction> actionList;

	public string SpknCmd
	{
		get
		{
			return spknCmd;
		}
		set
		{
			OnPropertyChanged(ref spknCmd, value, "SpknCmd");
		}
	}

	public string Cat
	{
		get
		{
			return cat;
		}
		set
		{
			OnPropertyChanged(ref cat, value, "Cat");
		}
	}

	public bool SimCmd
	{
		get
		{
			return simCmd;
		}
		set
		{
			OnPropertyChanged(ref simCmd, value, "SimCmd");
		}
	}

	public string Partof
	{
		get
		{
			return partof;
		}
		set
		{
			OnPropertyChanged(ref partof, value, "Partof");
		}
	}

	public bool HasSimCmds
	{
		get
		{
			return hasSimCmds;
		}
		set
		{
			OnPropertyChanged(ref hasSimCmds, value, "HasSimCmds");
		}
	}

	public bool HasRevCmd
	{
		get
		{
			return hasRevCmd;
		}
		set
		{
			OnPropertyChanged(ref hasRevCmd, value, "HasRevCmd");
		}
	}

	public bool IsOppositeCmd
	{
		get
		{
			return isOppositeCmd;
		}
		set
		{
			OnPropertyChanged(ref isOppositeCmd, value, "IsOppositeCmd");
		}
	}

	public string RevCmd
	{
		get
		{
			return revCmd;
		}
		set
		{
			OnPropertyChanged(ref revCmd, value, "RevCmd");
		}
	}

	public string RevMp3
	{
		get
		{
			return revMp3;
		}
		set
		{
			OnPropertyChanged(ref revMp3, value, "RevMp3");
		}
	}

	public bool HasChangeMode
	{
		get
		{
			return hasChangeMode;
		}
		set
		{
			OnPropertyChanged(ref hasChangeMode, value, "HasChangeMode");
		}
	}

	public string ModeToChangeTo
	{
		get
		{
			return modeToChangeTo;
		}
		set
		{
			OnPropertyChanged(ref modeToChangeTo, value, "ModeToChangeTo");
		}
	}

	public bool HasRevAction
	{
		get
		{
			return hasRevAction;
		}
		set
		{
			OnPropertyChanged(ref hasRevAction, value, "HasRevAction");
		}
	}

	public string Descrip
	{
		get
		{
			return descrip;
		}
		set
		{
			OnPropertyChanged(ref descrip, value, "Descrip");
		}
	}

	public string CritNotes
	{
		get
		{
			return critNotes;
		}
		set
		{
			OnPropertyChanged(ref critNotes, value, "CritNotes");
		}
	}

	public bool HasCBB
	{
		get
		{
			return hasCBB;
		}
		set
		{
			OnPropertyChanged(ref hasCBB, value, "HasCBB");
		}
	}

	public string XBoxButton
	{
		get
		{
			return xBoxButton;
		}
		set
		{
			OnPropertyChanged(ref xBoxButton, value, "XBoxButton");
		}
	}

	public string Joy1Button
	{
		get
		{
			return joy1Button;
		}
		set
		{
			OnPropertyChanged(ref joy1Button, value, "Joy1Button");
		}
	}

	public string Joy2Button
	{
		get
		{
			return joy2Button;
		}
		set
		{
			OnPropertyChanged(ref joy2Button, value, "Joy2Button");
		}
	}

	public string BtnType
	{
		get
		{
			return btnType;
		}
		set
		{
			OnPropertyChanged(ref btnType, value, "BtnType");
		}
	}

	/// <summary>
	/// The setter notifies only when the whole collection is replaced. Adding or removing steps is
	/// signalled by the collection's own CollectionChanged event, and edits inside a step by that
	/// EAction's notices.
	/// </summary>
	public ObservableCollection<ECommand.EAction> ActionList
	{
		get
		{
			return actionList;
		}
		set
		{
			OnPropertyChanged(ref actionList, value, "ActionList");
		}
	}
}
