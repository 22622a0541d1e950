/*
 * Keeps the HUD's seed meter, score, multiplier, radar icon and warning sign behind a singleton
 * whose static setters only store values; Update pushes each value to its GUI object when it
 * differs from the last one pushed. ShowSign starts a small state machine that plays a mark's In
 * animation, waits, then plays Out. Every static method dereferences s_Instance, so Awake must
 * have run first.
 */
using UnityEngine;

public class HUDManager : MonoBehaviour
{
	public enum RadarIcon
	{
		Far = 0,
		Near = 1,
		Close = 2
	}
	
	public GameObject ScoreLabel;
	public GameObject MultiplierLabel;
	public GameObject MultiplierGroup;
	public GameObject SeedOMeterMask;
	/// <summary>
	/// Indexed by RadarIcon values 0 to 2, so it needs at least three entries.
	/// </summary>
	public GameObject[] RadarStatus;

	public AnimInOut focusMark;
	public AnimInOut turboMark;

	public static HUDManager s_Instance = null;


	[HideInInspector] public float m_SeedOMeterVal = 0f;
	[HideInInspector] private int m_ScoreVal = 0;
	[HideInInspector] private int m_MultiplierVal = 0;
	
	private float m_SeedOMeterLastVal;
	private int m_ScoreLastVal;
	private int m_MultiplierLastVal;
	
	/// <summary>
	/// Full-height mask rect captured in Awake; the fill is scaled against it.
	/// </summary>
	private Rect m_SeedOMeterStartRect;

	public static void SetSeedOMeter(float val)
	{
		// Clamped to 0..100; e.g. 120 stores exactly 100, which GetSeedOMeterOverflow reports as
		// overflow.
		s_Instance.m_SeedOMeterVal = Mathf.Max(0, Mathf.Min(100, val));
	}

	public static SeedOMeterStatus GetSeedOMeterStatus()
	{
		// Below 33.33 is Red, below 66.66 Yellow, else Green; e.g. 50 gives Yellow.
		if (s_Instance.m_SeedOMeterVal < 33.33f)
			return SeedOMeterStatus.Red;
		if (s_Instance.m_SeedOMeterVal >= 33.33f && s_Instance.m_SeedOMeterVal < 66.66f)
			return SeedOMeterStatus.Yellow;

		return SeedOMeterStatus.Green;
	}
	
	private enum SignState {None, FadeIn, Wait, FadeOut};
	
	SignState currentState;
	AnimInOut currentSign;
	float animTime;

	public float delayTime;
	float maxDelay;
	
	public static void ShowSign(SeedOMeterStatus status)
	{
		// Green shows nothing; calling again restarts the sequence with the new mark.
		if (status == SeedOMeterStatus.Green) return;

		switch (status)
		{
			case SeedOMeterStatus.Red: s_Instance.currentSign = s_Instance.focusMark; break;
			case SeedOMeterStatus.Yellow: s_Instance.currentSign = s_Instance.turboMark; break;
		}

		s_Instance.currentState = SignState.FadeIn;
		// The sign stays for its InDuration and then delayTime more before fading out.
		s_Instance.animTime = s_Instance.currentSign.InDuration;
		s_Instance.maxDelay = s_Instance.delayTime;
	}


	public static bool GetSeedOMeterOverflow()
	{
		return s_Instance.m_SeedOMeterVal == 100;
	}
	
	public static void SetRadarIcon(RadarIcon ri)
	{
		foreach(GameObject go in s_Instance.RadarStatus)
		{
			GuiUtils.SetVisible(go, false);
		}
		
		GuiUtils.SetVisible(s_Instance.RadarStatus[(int)ri], true);
	}
	
	public static void SetScore(int val)
	{
		s_Instance.m_ScoreVal = val;
	}
	
	public static void SetMultiplier(int val)
	{
		s_Instance.m_MultiplierVal = val;
	}
	
	void Awake()
	{
		s_Instance = this;
		
		m_SeedOMeterVal = 0;
		m_ScoreVal = 0;
		m_MultiplierVal = 0;
		
		// -1 differs from the start values, so the first Update pushes everything to the GUI.
		m_SeedOMeterLastVal = -1;
		m_ScoreLastVal = -1;
		m_MultiplierLastVal = -1;
		
		m_SeedOMeterStartRect = GuiMaskedTexture.GetMaskRect(SeedOMeterMask);
		currentState = SignState.None;
	}
	
	void Start ()
	{
		SetRadarIcon(RadarIcon.Far);
		SetSeedOMeter(0f);
		SetMultiplier(1);
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		UpdateSeedOMeter();
		UpdateScore();
		UpdateMultiplier();

		switch (currentState)
		{
			case SignState.FadeIn: 
				// FadeIn lasts one frame: In is called once and the state moves on.
				currentSign.In(); 
				currentState = SignState.Wait; 
				break;

			case SignState.Wait:
				animTime -= Time.deltaTime;
				
				if (animTime < 0)
				{
					maxDelay -= Time.deltaTime;
					if (maxDelay < 0)
						currentState = SignState.FadeOut;
				}
				break;

			case SignState.FadeOut:
				currentSign.Out();
				currentState = SignState.None;
				break;
		}
	}
	
	
	void UpdateSeedOMeter()
	{
		if (m_SeedOMeterLastVal == m_SeedOMeterVal)return;
		
		Rect mask = GuiMaskedTexture.GetMaskRect(SeedOMeterMask);
		
		// Example: start height 200, value 25 gives filled 50 and yOff 150, so the mask starts 150
		// lower and is 50 tall, filling from the bottom.
		float filledHeight = m_SeedOMeterVal * m_SeedOMeterStartRect.height / 100f;
		float yOff = m_SeedOMeterStartRect.height - filledHeight;
		mask.y = m_SeedOMeterStartRect.y + yOff ;
		mask.height = m_SeedOMeterStartRect.height - yOff;
		
		GuiMaskedTexture.SetMaskRect(SeedOMeterMask,mask);
		
		m_SeedOMeterLastVal = m_SeedOMeterVal;
	}
	
	void UpdateScore()
	{
		if(m_ScoreLastVal == m_ScoreVal)return;
		GuiLabel.SetTextOn(ScoreLabel, m_ScoreVal.ToString());
		m_ScoreLastVal = m_ScoreVal;
	}
	
	void UpdateMultiplier()
	{
		if(m_MultiplierLastVal == m_MultiplierVal) return;
		
		GuiAnimation ga = (GuiAnimation)MultiplierGroup.GetComponent(typeof(GuiAnimation));
		// In is skipped when already In, so repeated changes don't restart it; Out runs only if
		// the group has animated.
		if(m_MultiplierVal > 1)
		{
			if(ga.GetCurrentState() != GuiAnimation.Automatic.In)
			{
			   GuiUtils.In(MultiplierGroup);
			}
			
		   GuiLabel.SetTextOn(MultiplierLabel, m_MultiplierVal.ToString());
		}
		else if (m_MultiplierVal <= 1 && ga.GetCurrentState() != GuiAnimation.Automatic.None)
		{
		   GuiUtils.Out(MultiplierGroup);
		}
		
		m_MultiplierLastVal = m_MultiplierVal;
	}
}
