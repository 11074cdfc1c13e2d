/// <summary>
/// CzdropBin
/// </summary>
public class CzdropBin
{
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
	/// Drop1 to Drop3 are columns 2 to 4, parsed as integers; Id from column 0 keys Bin_czdrops.
	/// </summary>
	private int drop1;
	public int Drop1 {
		get {
			return this.drop1;
		}
		set {
			drop1 = value;
		}
	}

	private int drop2;
	public int Drop2 {
		get {
			return this.drop2;
		}
		set {
			drop2 = value;
		}
	}

	private int drop3;
	public int Drop3 {
		get {
			return this.drop3;
		}
		set {
			drop3 = value;
		}
	}

}
