/*
 * Scrolls a renderer's texture vertically while fading it and a particle renderer in, holding full
 * opacity, then fading both out and destroying the object. A three-state machine in Update drives
 * all phases from one accumulating timer, time. Each transition subtracts the phase length, so
 * overshoot carries into the next phase.
 */
using UnityEngine;

public enum CyclerStates
{
	FadingIn,
	Cycling,
	FadingOut
}

public class Cycler : MonoBehaviour 
{
	public Renderer rend;
	public ParticleRenderer rendParticle;
	float time;
	CyclerStates state;
	public float offset;
	public float speed;
	public float timeTillFade = 2.0f;
	public float fadeInSpeed = 2.0f;
	public float fadeOutSpeed = 2.0f;
	
	void Start () 
	{
		time =0;
		// Both materials start fully transparent so the fade-in rises from alpha 0; rend and
		// rendParticle must both be assigned.
		rend.material.color = new Color(rend.material.color.r,rend.material.color.g,rend.material.color.b,0);
		rendParticle.material.color = new Color(rendParticle.material.color.r,rendParticle.material.color.g,rendParticle.material.color.b,0);
		
		state = CyclerStates.FadingIn;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The scroll offset advances in every state, including during both fades.
		offset+=Time.deltaTime* speed;
		rend.material.mainTextureOffset = new Vector2(0,this.offset);
		
		switch(state)
		{
			case CyclerStates.FadingIn:
			{
				time +=Time.deltaTime * fadeInSpeed;
				rend.material.color = new Color(rend.material.color.r,rend.material.color.g,rend.material.color.b,time);
				rendParticle.material.color = new Color(rendParticle.material.color.r,rendParticle.material.color.g,rendParticle.material.color.b,time);
				
				// With fadeInSpeed 2, alpha passes 1 after about half a second; a time of 1.03
				// continues as 0.03 into Cycling.
				if(time>1.0f)
				{
					state = CyclerStates.Cycling;
					time--;
					rend.material.color = new Color(rend.material.color.r,rend.material.color.g,rend.material.color.b,1);
					rendParticle.material.color = new Color(rendParticle.material.color.r,rendParticle.material.color.g,rendParticle.material.color.b,1);
				}
				
			}
			break;
			case CyclerStates.Cycling:
			{
				time +=Time.deltaTime;
				if(time>timeTillFade)
				{
					state = CyclerStates.FadingOut;
					time-=timeTillFade;
				}
			}
			break;
			case CyclerStates.FadingOut:
			{
				time +=Time.deltaTime *fadeOutSpeed;
				rend.material.color = new Color(rend.material.color.r,rend.material.color.g,rend.material.color.b,1-time);
				rendParticle.material.color = new Color(rendParticle.material.color.r,rendParticle.material.color.g,rendParticle.material.color.b,1-time);
			
				if(time>1.0f)
				{
					state = CyclerStates.Cycling;	
					time--;
					// Destroy takes effect at the end of the frame, so the lines below still run
					// on the live materials.
					Destroy(gameObject);
					rend.material.color = new Color(rend.material.color.r,rend.material.color.g,rend.material.color.b,0);
					rendParticle.material.color = new Color(rendParticle.material.color.r,rendParticle.material.color.g,rendParticle.material.color.b,0);
			
				}
			}
			break;
		}
	}
}
