/// <summary>
/// Copy4UIBin
/// </summary>
public class Copy4UIBin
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
	/// X and Y come from integer columns 2 and 3; Id, column 0, keys Bin_copy4uis.
	/// </summary>
	private int x;
	public int X {
		get {
			return this.x;
		}
		set {
			x = value;
		}
	}
	
	private int y;
	public int Y {
		get {
			return this.y;
		}
		set {
			y = value;
		}
	}
	
}
