/// <summary>
/// CopynpcBin
/// </summary>
public class CopynpcBin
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
	/// Uiresource and Headresource are integer columns 2 and 3; Id in column 0 keys Bin_copynpcs.
	/// </summary>
	private int uiresource;
	public int Uiresource {
		get {
			return this.uiresource;
		}
		set {
			uiresource = value;
		}
	}

	private int headresource;
	public int Headresource {
		get {
			return this.headresource;
		}
		set {
			headresource = value;
		}
	}

}
