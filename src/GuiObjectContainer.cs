/*
 * Holds the child GuiObjects that registered with it and, on every draw, pre-computes,
 * depth-sorts, checks input for and draws them, so the tree is walked recursively from the root. A
 * container that also carries GuiRoot at play time animates and draws a full-screen fade overlay.
 * The fade state is static, so FadeIn, FadeOut and GetFadeStatus act on one shared fade whatever
 * instance calls them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuiObjectContainer : GuiObject
{
	public enum FadeType{NONE, IN, OUT};
	
	/// <summary>
	/// The list is kept sorted by GuiComparer. Register, Unregister and SortChildren are the only
	/// methods that change it.
	/// </summary>
	protected List<GuiObject> guiObjects = new List<GuiObject>();
	private static GuiComparer comparer = new GuiComparer();
	
	// negro
	private bool m_CanDoFade;
	private static FadeType s_FadeState;
	private static Color s_FadeColor;
	private static float s_FadeAlpha;
	private static float s_FadeSpeed;
	private static int s_FadeDir;
	

	/// <summary>
	/// Only a container that has GuiRoot, in play mode, owns the fade. That container resets the
	/// shared fade state to NONE.
	/// </summary>
	void Awake ()
	{	
		m_CanDoFade = false;
		
		if (gameObject.GetComponent(typeof(GuiRoot)) != null) {
			m_CanDoFade = true;	
		}
		
		if (Application.isEditor) {
			if (!Application.isPlaying) {					
				m_CanDoFade = false;
			}
		}
		
		if (m_CanDoFade) {
			s_FadeState = FadeType.NONE;
		}
	}
	
	public override void GuiDraw ()
	{
		// llamar a las funciones privadas de GuiObject al principio y fin
		base.GuiDraw ();
		
		// Pre-drawing runs in reverse list order and skips hidden or disabled children.
		int totalObjects = guiObjects.Count;
		bool sortingRequired = false;
		
		// poner los chabones en un array o lista - calcular posicion final
		for (int g = totalObjects - 1; g > -1; g--) {
			// The depth check runs before GuiPreDraw copies depth into finalDepth, so each change
			// of depth is seen exactly once.
			if (!guiObjects [g].visible || !guiObjects [g].enabled) {
				continue;
			}
			
			// chequear si la profundidad cambio
			if (guiObjects [g].finalDepth != guiObjects [g].depth) {
				sortingRequired = true;
			}
			guiObjects [g].GuiPreDraw ();
		}
		
		// sort por profundidad
		if (sortingRequired) {
			SortChildren ();
		}
		
		totalObjects = guiObjects.Count;
		
		// chequear el input del mouse
		for (int g = 0; g < totalObjects; g++) {
			// Input runs in ascending order, so the first child in sorted order that claims the
			// mouse stops the others through mouseTriggered.
			if (!guiObjects [g].visible || !guiObjects [g].enabled) {
				continue;
			}
			guiObjects [g].CheckMouseInput ();
		}
		
		
		// llamar al GuiDraw() -- en el orden opuesto
		totalObjects = guiObjects.Count;
		
		// Drawing runs in reverse order, so earlier list entries are painted last and appear on
		// top, matching their priority for input.
		for (int g = totalObjects - 1; g > -1; g--) {
			if (!guiObjects [g].visible || !guiObjects [g].enabled) {
				continue;
			}
			guiObjects [g].GuiDraw ();
			guiObjects [g].GuiPostDraw ();
		}
		
		#region FADE
		if (!m_CanDoFade) {
			return;
		}
		
		switch (s_FadeState) {
		case FadeType.IN:
		case FadeType.OUT:
			// With FadeOut at speed 2 and 60 frames per second, alpha rises by about 0.033 a frame
			// and reaches 1 in about half a second. The state then returns to NONE while the
			// overlay stays opaque.
			s_FadeAlpha += s_FadeDir * s_FadeSpeed * Time.deltaTime;
			s_FadeAlpha = Mathf.Clamp01 (s_FadeAlpha);

			if ((s_FadeState == FadeType.IN && s_FadeAlpha <= 0.0f) || (s_FadeState == FadeType.OUT && s_FadeAlpha >= 1.0f)) {
				s_FadeState = FadeType.NONE;
			}

			s_FadeColor.a = s_FadeAlpha;
			break;
			
		case FadeType.NONE:
			break;
		}
		
		// The overlay is drawn on every pass, even in NONE, at the last alpha computed.
		if (s_GuiFadeTexture != null) {
			GUI.color = s_FadeColor;
			
			Rect drawRect = new Rect (0, 0, Screen.width, Screen.height);
			GUI.DrawTexture(drawRect, s_GuiFadeTexture);
		}
		#endregion
	} // end GuiDraw()
	
	// funciones - las mas importantes
	public static void FadeIn(float speed)
	{
		// A fade in starts fully covered and clears toward alpha 0.
		s_FadeState = FadeType.IN;
		s_FadeDir = -1;
		s_FadeSpeed = speed;
		s_FadeAlpha = 1.0f;
	}
	
	public static void FadeOut(float speed)
	{
		s_FadeState = FadeType.OUT;
		s_FadeDir = 1;
		s_FadeSpeed = speed;
		s_FadeAlpha = 0.0f;
	}
	
	
	public static FadeType GetFadeStatus()
	{
		return s_FadeState;
	}
	
	// funciones para funcionamiento interno .. ordenamiento de los children		
	public void RegisterObject(GuiObject child)
	{
		// Duplicates and the container itself are ignored. Each change resorts the list.
		if (guiObjects.IndexOf(child) == -1 && child != this) {
			guiObjects.Add(child);
			SortChildren();
		}
	}
	
	public void UnregisterObject(GuiObject child)
	{
		if (guiObjects.IndexOf(child) > -1 && child != this) {
			guiObjects.Remove(child);
			SortChildren();
		}
	}
	
	public void SortChildren()
	{
		guiObjects.Sort(comparer);
	}
	
	// propiedades	
	public GuiObject[] Children{
		// A copy is returned, so callers cannot change the registered list.
		get {
			return guiObjects.ToArray();
		}
	}
	
	public void SetVisibleToTrue(string id){
		// Visibility changes only when id equals this object's own name.
		if (name == id){
			visible = true;
		}
	}
	public void SetVisibleToFalse(string id){
		if (name == id){
			visible = false;
		}
	}
}
