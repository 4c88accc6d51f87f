/// <summary>
/// What the game keeps; DataManager saves it as JSON. Skins are indexed 1 to 49, merge monsters up to
/// 99, runes up to 7, stones and crystals 1 to 5.
/// </summary>
public class GameData
{
	public int[] Trainer_Have = new int[50];
	public bool[] Trainer_Bool = new bool[50];

	public bool[] MergeMon_Bool = new bool[100];
	public int[] MergeMon_Grade = new int[100];
	public int[] MergeMon_Have = new int[100];

	public int[] Inven_Rune_Index_Type_1 = new int[8];
	public int[] Inven_Rune_Index_Type_2 = new int[8];
	public int[] Inven_Rune_Index_Type_3 = new int[8];
	public int[] Inven_Rune_Index_Type_4 = new int[8];

	// The lobby's values, kept by GameScript_Lobby_MMS.PlayerData_Save.
	public double GOLD;
	public double RUBY;
	public double SOULSTONE;
	public int GEM;
	public int MILEAGE;
	public int Ticket_FastMove;
	public int NOW_STAGE;
	public int LV = 1;
	public int EXP;
	public double[] Elemental_Stone = new double[6];
	public double[] Cristal = new double[6];
	public int[] RARE_EGG = new int[6];
	public int[] GIFT = new int[6];
}
