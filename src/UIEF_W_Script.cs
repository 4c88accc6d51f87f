using UnityEngine;

/// <summary>
/// The rising notice text of the lobby.
/// </summary>
public class UIEF_W_Script : MonoBehaviour
{
	public static UIEF_W_Script instance;

	public UILabel Label_Text;

	void Awake ()
	{
		instance = this;
	}

	public void TextUP (string text_, Color color_)
	{
		Label_Text.text = text_;
		Label_Text.color = color_;
	}
}
