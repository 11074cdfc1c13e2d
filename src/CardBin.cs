/// <summary>
/// CardBin
/// </summary>
public class CardBin {
	
	/// <summary>
	/// Column 0, parsed with int.Parse; CardBinReader keys Bin_cards by it, so it must be unique
	/// among data rows.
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
	
	private int star;
	public int Star {
		get {
			return this.star;
		}
		set {
			star = value;
		}
	}
	
	/// <summary>
	/// Column 2, the only text field; every other field is parsed as an integer.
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
	/// The three growth values come from columns 10, 11 and 12, after the evolution and savvy
	/// columns, even though they are declared before them here.
	/// </summary>
	private int attackgrow;
	public int Attackgrow {
		get {
			return this.attackgrow;
		}
		set {
			attackgrow = value;
		}
	}
	
	private int defensegrow;
	public int Defensegrow {
		get {
			return this.defensegrow;
		}
		set {
			defensegrow = value;
		}
	}
	
	private int healthgrow;
	public int Healthgrow {
		get {
			return this.healthgrow;
		}
		set {
			healthgrow = value;
		}
	}
	
	/// <summary>
	/// Resource through Inbornsavvyfloortop map to columns 3 to 9 in declaration order; Star is
	/// column 1.
	/// </summary>
	private int resource;
	public int Resource {
		get {
			return this.resource;
		}
		set {
			resource = value;
		}
	}

	private int element;
	public int Element {
		get {
			return this.element;
		}
		set {
			element = value;
		}
	}

	private int evolution;
	public int Evolution {
		get {
			return this.evolution;
		}
		set {
			evolution = value;
		}
	}

	private int evolutionlevel;
	public int Evolutionlevel {
		get {
			return this.evolutionlevel;
		}
		set {
			evolutionlevel = value;
		}
	}

	private int evolutiontarget;
	public int Evolutiontarget {
		get {
			return this.evolutiontarget;
		}
		set {
			evolutiontarget = value;
		}
	}

	private int inbornsavvyfloor;
	public int Inbornsavvyfloor {
		get {
			return this.inbornsavvyfloor;
		}
		set {
			inbornsavvyfloor = value;
		}
	}

	private int inbornsavvyfloortop;
	public int Inbornsavvyfloortop {
		get {
			return this.inbornsavvyfloortop;
		}
		set {
			inbornsavvyfloortop = value;
		}
	}
	
}
