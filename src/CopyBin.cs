/// <summary>
/// CopyBin
/// </summary>
public class CopyBin
{
	/// <summary>
	/// Column 0; keys Player's Bin_copys, so it must be unique among data rows.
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
	/// Site1 to Site6 are filled from columns 2 to 7 in order; a row with fewer columns leaves the
	/// remaining sites at 0.
	/// </summary>
	private int site1;
	public int Site1 {
		get {
			return this.site1;
		}
		set {
			site1 = value;
		}
	}

	private int site2;
	public int Site2 {
		get {
			return this.site2;
		}
		set {
			site2 = value;
		}
	}

	private int site3;
	public int Site3 {
		get {
			return this.site3;
		}
		set {
			site3 = value;
		}
	}

	private int site4;
	public int Site4 {
		get {
			return this.site4;
		}
		set {
			site4 = value;
		}
	}

	private int site5;
	public int Site5 {
		get {
			return this.site5;
		}
		set {
			site5 = value;
		}
	}

	private int site6;
	public int Site6 {
		get {
			return this.site6;
		}
		set {
			site6 = value;
		}
	}

}
