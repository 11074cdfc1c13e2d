/// <summary>
/// DialogueBin
/// </summary>
public class DialogueBin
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

	private int head;
	public int Head {
		get {
			return this.head;
		}
		set {
			head = value;
		}
	}

	/// <summary>
	/// Column 3, kept as raw text, while Head (column 2) and Group (column 4) are parsed as
	/// integers; Id from column 0 keys Bin_dialogues.
	/// </summary>
	private string dialogue;
	public string Dialogue {
		get {
			return this.dialogue;
		}
		set {
			dialogue = value;
		}
	}

	private int group;
	public int Group {
		get {
			return this.group;
		}
		set {
			group = value;
		}
	}
}
