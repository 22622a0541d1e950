/*
 * Positions the game camera according to a mode set by the public Swap methods. These modes give
 * fixed countdown shots, smoothed follow and chase views behind the target, lerped cut-scene and
 * back-to-road views, and a crash timer that spawns the chosen ending. The MessagesManager events
 * subscribed in Start advance the countdown and start the follow view. Update does nothing while
 * Time.timeScale is 0.
 */
using UnityEngine;


public class Follow : MonoBehaviour {
	public GameObject cam;
	public Transform target;
	public Transform secondaryTarget;
	public Transform cutSceneTarget;
	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 5.0f;
	public float chaseDistance;
	public float chaseHeight;
	CameraState currentState;
	
	enum CameraState
	{
		SplashCam,
		Countdown,
		FollowCam,  
		ChaseCam,
		RunnerCaught,
		BackToRoad,
		Crash,
		None
	}
	
	public static Follow instance;
	
	/// <summary>
	/// Each view keeps its own SmoothDamp velocities, and these persist across view switches.
	/// </summary>
	float followVelocityY;
	float followVelocityZ;
	float chaseVelocityY;
	float chaseVelocityZ;
	
	Vector3 wantedPosition;
	
	public float transitionSpeed;
	float transitionTime;
	
	public float backToRoadTime;
	
	public float crashTime;
	float crashCountdown;
	
	Transform cameraPos;
	
	/// <summary>
	/// The countdown anchors are ordered countdown3, countdown2, countdown1 and indexed by
	/// currentCountdown.
	/// </summary>
	Transform[] countdown;
	
	public GameObject[] endings;

	public GameObject crashFX;

	public float waveSpeed;
	
	int currentCountdown;
	int currentEnding;
	
	void Awake()
	{
		currentState = CameraState.SplashCam;	
		instance = this;
	}
	
	void Start()
	{
		transitionTime = 0;	
		currentCountdown = 0;
		// Start requires scene objects named CameraPos, countdown3, countdown2 and countdown1.
		cameraPos = GameObject.Find("CameraPos").transform;
		// Both message events advance the countdown, so currentCountdown goes 0, 1, 2 across the
		// three countdown shots.
		MessagesManager.s_Instance.Message2FinishedEvent += new MessageEventHandler(countdownStep);
		MessagesManager.s_Instance.Message1FinishedEvent += new MessageEventHandler(countdownStep);
		MessagesManager.s_Instance.MessageAfterGOFinishedEvent += new MessageEventHandler(goFinished);
		countdown = new Transform[]{GameObject.Find("countdown3").transform, GameObject.Find("countdown2").transform, GameObject.Find("countdown1").transform};
	}
	
	void Update()
	{
		if(Time.timeScale == 0)
			return;
		
		Vector3 wantedOrigin;
		switch(currentState)
		{
		case CameraState.Countdown:
			cam.transform.position = countdown[currentCountdown].position;
			cam.transform.rotation = countdown[currentCountdown].rotation;
			break;
		case CameraState.FollowCam:
			wantedPosition.x = target.position.x;	
			// x snaps to the target, while y and z ease over a 3 s smooth time. For example, a
			// target at z 100 with a distance of 3 eases the camera toward z 97.
			wantedPosition.y = Mathf.SmoothDamp(cam.transform.position.y, target.position.y + height, ref followVelocityY, 3f);
			wantedPosition.z = Mathf.SmoothDamp(cam.transform.position.z, target.position.z - distance, ref followVelocityZ, 3f);
			cam.transform.position = wantedPosition;
			// The up vector blends from the camera's up toward the target's up by deltaTime times
			// waveSpeed, so the camera's roll follows the target's tilt gradually.
			cam.transform.LookAt(target, Vector3.Lerp(cam.transform.up, target.up, Time.deltaTime * waveSpeed));
			break;
		case CameraState.ChaseCam:
			wantedOrigin = (target.position + secondaryTarget.position) / 2.0f;
			wantedPosition.x = target.position.x;	
			wantedPosition.y = Mathf.SmoothDamp(cam.transform.position.y, target.position.y + chaseHeight, ref chaseVelocityY, 3f);
			wantedPosition.z = Mathf.SmoothDamp(cam.transform.position.z, target.position.z - chaseDistance, ref chaseVelocityZ, 3f);
			cam.transform.position = wantedPosition;
			cam.transform.LookAt(target, Vector3.Lerp(cam.transform.up, target.up, Time.deltaTime * waveSpeed));
			break;
		case CameraState.RunnerCaught:
			// transitionTime is reset only in Start and serves as the lerp factor, so the camera
			// reaches CameraPos once it hits 1. With a transitionSpeed of 0.5, that takes about 2
			// s.
			transitionTime += Time.deltaTime * transitionSpeed;
			cam.transform.position = Vector3.Lerp(cam.transform.position, cameraPos.position, transitionTime);
			cam.transform.LookAt(cutSceneTarget, Vector3.up);
			break;
		case CameraState.BackToRoad:
			wantedOrigin = new Vector3(secondaryTarget.position.x,
				secondaryTarget.position.y + chaseHeight,
				secondaryTarget.position.z - chaseDistance);
			// backToRoadTime is a fixed fraction of the remaining gap closed each frame. A value
			// of 0.1 closes 10% per frame.
			cam.transform.position = Vector3.Lerp(cam.transform.position, wantedOrigin, backToRoadTime);
			cam.transform.LookAt(secondaryTarget, Vector3.up);
			break;
		case CameraState.Crash:
			crashCountdown -= Time.deltaTime;
			if(crashCountdown < 0)
			{
				// Switching to None right away makes the ending spawn only once, using the index
				// set through SetCurrentEnding.
				currentState = CameraState.None;
				GameObject g = Instantiate(endings[currentEnding]) as GameObject;
				g.name = "ending";
			}
			break;
		default:
			break;
		}
	}
	
	void countdownStep(object sender)
	{
		currentCountdown++;
		SoundManager.PlaySound(cam.transform.position, SndId.SND_COUNTDOWN);
	}
	
	void goFinished(object sender)
	{
		// The camera starts at the target-local offset (0, height, -distance), so the follow view
		// begins already in place.
		cam.transform.position = target.TransformPoint(0, height, -distance);
		SoundManager.PlaySound(cam.transform.position, SndId.SND_GO);
		SwapToZoomCam();
	}

	public void SwapToZoomCam()
	{
		currentState = CameraState.FollowCam;
	}
	
	public void SwapToChaseCam()
	{
		currentState = CameraState.ChaseCam;	
	}
	
	public void SwapToLoseCS()
	{
		currentState = CameraState.RunnerCaught;	
	}
	
	public void SwapToRoad()
	{
		currentState = CameraState.BackToRoad;	
	}

	public void SwapToCrash()
	{
		currentState = CameraState.Crash;
		crashCountdown = crashTime;


		// The crash effect spawns 2 units in front of the camera, with the camera's rotation.
		Vector3 pos = cam.transform.position + cam.transform.forward * 2;

		Instantiate(crashFX, pos, cam.transform.rotation);
	}
	
	public void SwapToCountdown()
	{
		currentState = CameraState.Countdown;	
		SoundManager.PlaySound(cam.transform.position, SndId.SND_COUNTDOWN);
	}
	
	public void SetCurrentEnding(int instantiateThis)
	{
		currentEnding = instantiateThis;	
	}
}
