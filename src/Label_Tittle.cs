/*
 * On Start, fills the title label with language entry 587 when "Language" is 1, 2 or 3; any other
 * value leaves the label empty.
 */
using UnityEngine;

public class Label_Tittle : MonoBehaviour
{
	public UILabel Label_This_Version;
	// Use this for initialization

	void Start ()
	{
		// Cleared first, so unsupported languages show nothing.
		Label_This_Version.text = string.Empty;

		if(PlayerPrefs.GetInt("Language") == 1)
		{
			Label_This_Version.text = DataTableManager.Instance.GetLanguageData(587);
		}
		else if( (PlayerPrefs.GetInt("Language") == 2) )
		{
			Label_This_Version.text = DataTableManager.Instance.GetLanguageData(587);
		}
		else if( (PlayerPrefs.GetInt("Language") == 3) )
		{
			Label_This_Version.text = DataTableManager.Instance.GetLanguageData(587);
		}
	}
}
