/*
 * Waits until the localization strings are loaded, then sets the label's text once from the chosen
 * string id.
 */
using UnityEngine;

public class StringSetOnTalrovikGUI: MonoBehaviour
{
	
	public GameObject LabelToModify;
	public StringConsts StringToUse;

	private bool m_IsStringSet;
	private GuiLabel m_GuiLabel;

	void Awake()
	{
		// LabelToModify must carry a GuiLabel.
		m_GuiLabel = (GuiLabel)LabelToModify.GetComponent(typeof(GuiLabel));

		m_IsStringSet = false;
	}

	// Update is called once per frame
	void Update () {
		if(!m_IsStringSet && LocalizationLoader.AreStringsLoaded())
		{
			m_GuiLabel.SetText(Strings.Get(StringToUse));

			m_IsStringSet = true;
		}
	}
}
