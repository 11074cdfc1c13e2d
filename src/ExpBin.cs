/// <summary>
/// ExpBin
/// </summary>
public class ExpBin
{
	/// <summary>
	/// Column 0 and the key of Bin_exps, so each level may appear once.
	/// </summary>
	private int level;
	public int Level {
		get {
			return this.level;
		}
		set {
			level = value;
		}
	}

	/// <summary>
	/// The Card and Player values of every level are summed by ExpBinReader into CardExpMax and
	/// PlayerExpMax.
	/// </summary>
	private int card;
	public int Card {
		get {
			return this.card;
		}
		set {
			card = value;
		}
	}
	
	private int player;
	public int Player {
		get {
			return this.player;
		}
		set {
			player = value;
		}
	}

	private int perception;
	public int Perception {
		get {
			return this.perception;
		}
		set {
			perception = value;
		}
	}


}
