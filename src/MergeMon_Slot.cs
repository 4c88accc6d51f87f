using UnityEngine;

/// <summary>
/// One slot object of the lobby's merge board; GameScript_Lobby_MMS sends Merge_Auto to the first
/// slot that holds a pair.
/// </summary>
public class MergeMon_Slot : MonoBehaviour
{
	public GameScript_Lobby_MMS Lobby;
	public int Slot_Index;

	/// <summary>
	/// This slot takes the next monster, and the other slot that held the same monster is emptied.
	/// </summary>
	void Merge_Auto ()
	{
		int index_ = Lobby.Index_MM_Normal [Slot_Index];
		for (int i = 0; i < 50; i++) {
			if (i != Slot_Index && Lobby.Index_MM_Normal [i] == index_) {
				Lobby.Index_MM_Normal [i] = 0;
				Lobby.Index_MM_Normal [Slot_Index] = index_ + 1;
				return;
			}
		}
	}
}
