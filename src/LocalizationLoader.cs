/*
 * Loads the translated string file once per run. Awake takes the file name from the language entry
 * of the table ParserSrcValue returns, or falls back to strings-en.xml, and starts a WWW request.
 * Update polls until the request is done and feeds its bytes to Strings. Other scripts check
 * AreStringsLoaded before reading strings.
 */
using UnityEngine;
using System.Collections;


public class LocalizationLoader : MonoBehaviour
{
	// Strings loading
	private static WWW _strWWW;
	private static string _strError;
	private static string _strConfigFile;
	private static Hashtable m_SrcValueTable;
	private static bool m_StringsLoaded = false;

	void Awake()
	{
		// The static flag makes later instances skip loading once strings are in.
		if(m_StringsLoaded)
		{
			return;
		}
		
		m_SrcValueTable = StagePack.ParserSrcValue.Parse();
		m_StringsLoaded = false;
		if(m_SrcValueTable != null)
		{
			StartLoadFromWeb((string)m_SrcValueTable["language"]);
		}else{
			StartLoadFromWeb("strings-en.xml");
		}
	}

	void Update()
	{	
		if (!m_StringsLoaded && LocalizationLoader.IsDone()) 
		{
			try 
			{	
				Strings.LoadFromStream(_strWWW.bytes);
				m_StringsLoaded = true;			
			}
			catch(System.Exception e) 
			{
				// On a parse failure the message is kept for GetErrorMsg, and the loaded flag
				// stays false.
				_strError = "Strings Parsing (" + _strWWW.bytes.Length.ToString() + "). " + e.Message;
			}	
		}
	}	

	public static void StartLoadFromWeb(string configFile)
	{
		Debug.Log(string.Format("Load strings from: {0}", configFile));

		_strConfigFile = configFile;
		// In the editor the file is read by name only from the Deploy folder beside Assets;
		// elsewhere configFile is used as the URL.
		if((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor))
		{
			_strWWW = new WWW("file://" + Application.dataPath + "/../Deploy/" + StagePack.FileUtil.GetFileName(configFile));
		}
	    else
		{	
			_strWWW = new WWW(configFile);
		}
	}
	public static void RetryLoadFromWeb()
	{
		if((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor))
		{
			_strWWW = new WWW("file://" + Application.dataPath + "/../Deploy/" + StagePack.FileUtil.GetFileName(_strConfigFile));
		}
	  	else
		{	
			_strWWW = new WWW(_strConfigFile);
		}
	}
	
	public static float GetLoadFromWebProgress()
	{
		if(_strWWW != null)
		{
			return _strWWW.progress;
		}
		
		return 0.0f;
	}
	
	public static bool IsDone()
	{
		// Returns false until a request exists and has finished.
		if(_strWWW != null && _strWWW.isDone)
		{
			return _strWWW.isDone;
		}

		return false;
	}
	
	public static bool AreStringsLoaded()
	{
		return m_StringsLoaded;
	}
	
	public static string GetErrorMsg()
	{
		return _strError;
	}

	public static string GetConfigFileName()
	{
		return _strConfigFile;
	}
}
