/*
 * Swings the GuiObject's rotation around -10 degrees by adding the sine of a phase that advances
 * by speed each frame, so its pace depends on frame rate.
 */
using UnityEngine;

public class PendulumBehaviour : MonoBehaviour
{
	public float speed = 0.05f;
	public float finalSpeed = 0.02f;
	
	private GuiObject m_GuiObject;
	private float m_Angle;
	private float m_FinalAngle;

	void Awake()
	{
		m_Angle = 0;
		m_FinalAngle = 0;
		m_GuiObject = (GuiObject)gameObject.GetComponent(typeof(GuiObject));
	}
	
	void Update()
	{
		m_GuiObject.rotation =  -10.0f + m_FinalAngle;
		m_FinalAngle += Mathf.Sin(m_Angle) * finalSpeed;
		m_Angle += speed;
	}
}
