/// <summary>
/// AnounceBin
/// </summary>
public class AnounceBin
{
	/// <summary>
	/// Set from column 0 by AnounceBinReader and used as the key of Player's Bin_anounce, so each
	/// data row needs a distinct value.
	/// </summary>
	private int id;
	public int Id {
		get {
			return this.id;
		}
		set {
			id = value;
		}
	}

	/// <summary>
	/// Column 1 text, stored as read without parsing.
	/// </summary>
	private string name;
	public string Name {
		get {
			return this.name;
		}
		set {
			name = value;
		}
	}

	/// <summary>
	/// Column 2 text, also stored unparsed.
	/// </summary>
	private string illustration;
	public string Illustration {
		get {
			return this.illustration;
		}
		set {
			illustration = value;
		}
	}

	/// <summary>
	/// Columns 3 to 6 fill the four A values in the order declared here; the B, C and D groups
	/// follow at columns 7-10, 11-14 and 15-18.
	/// </summary>
	private int bTimeHourA;
	public int BTimeHourA {
		get {
			return this.bTimeHourA;
		}
		set {
			bTimeHourA = value;
		}
	}

	private int bTimeMinueA;
	public int BTimeMinueA {
		get {
			return this.bTimeMinueA;
		}
		set {
			bTimeMinueA = value;
		}
	}

	/// <summary>
	/// No range is enforced on these hours and minutes: any integer int.Parse accepts is stored,
	/// and a row with fewer than 19 columns leaves the rest at 0.
	/// </summary>
	private int eTimeHourA;
	public int ETimeHourA {
		get {
			return this.eTimeHourA;
		}
		set {
			eTimeHourA = value;
		}
	}

	private int eTimeMinueA;
	public int ETimeMinueA {
		get {
			return this.eTimeMinueA;
		}
		set {
			eTimeMinueA = value;
		}
	}

	private int bTimeHourB;
	public int BTimeHourB {
		get {
			return this.bTimeHourB;
		}
		set {
			bTimeHourB = value;
		}
	}

	private int bTimeMinueB;
	public int BTimeMinueB {
		get {
			return this.bTimeMinueB;
		}
		set {
			bTimeMinueB = value;
		}
	}

	private int eTimeHourB;
	public int ETimeHourB {
		get {
			return this.eTimeHourB;
		}
		set {
			eTimeHourB = value;
		}
	}

	private int eTimeMinueB;
	public int ETimeMinueB {
		get {
			return this.eTimeMinueB;
		}
		set {
			eTimeMinueB = value;
		}
	}

	private int bTimeHourC;
	public int BTimeHourC {
		get {
			return this.bTimeHourC;
		}
		set {
			bTimeHourC = value;
		}
	}

	private int bTimeMinueC;
	public int BTimeMinueC {
		get {
			return this.bTimeMinueC;
		}
		set {
			bTimeMinueC = value;
		}
	}

	private int eTimeHourC;
	public int ETimeHourC {
		get {
			return this.eTimeHourC;
		}
		set {
			eTimeHourC = value;
		}
	}

	private int eTimeMinueC;
	public int ETimeMinueC {
		get {
			return this.eTimeMinueC;
		}
		set {
			eTimeMinueC = value;
		}
	}

	private int bTimeHourD;
	public int BTimeHourD {
		get {
			return this.bTimeHourD;
		}
		set {
			bTimeHourD = value;
		}
	}

	private int bTimeMinueD;
	public int BTimeMinueD {
		get {
			return this.bTimeMinueD;
		}
		set {
			bTimeMinueD = value;
		}
	}

	private int eTimeHourD;
	public int ETimeHourD {
		get {
			return this.eTimeHourD;
		}
		set {
			eTimeHourD = value;
		}
	}

	private int eTimeMinueD;
	public int ETimeMinueD {
		get {
			return this.eTimeMinueD;
		}
		set {
			eTimeMinueD = value;
		}
	}

}
