using UnityEngine;
using System;
using System.Reflection;

public class Tween  {
	
	#region attributes
	#region public
	public bool isPlaying = false;
	/** Holds the Tweenable object whose value is animated by this tween. */
	private Tweenable obj;
	
	/** Holds delegate to function used to calculate next value in tween. */
	public easing func;
	
	/** Initial value of animated property. */
	public float begin;
	
	/** Absolute distince between beginning and ending values. */
	private float change;
	
	/** Flag indication if tween's timing is in seconds or in frames.
	 * Tween in seconds is time and <strong>FPS</strong> dependent and tween
	 * in frames is fixed at specified number of frames. */
	public bool useSeconds;
	
	/** Flag indicating if tween should loop. */
	public bool looping;
	#endregion
	#region private
	/** Duration of the tween. */
	private float _duration;
	
	/** Current time of the tween. */
	private float _time;
	
	/** Holds the frame rate set for the tween. */
	private float _fps;
	
	/** Current value of animated property. */
	private float _position;
	
	/** Time since startup when Tween was started. */
	private float _startTime;
	
	/** Ending value of animated property. */
	private float _finish;
	
	/** Flag indicating if tween is running. */
	private bool running;
	
	/** Class type of tween's animated object. */
	private Type objType;
	
	/** Holds targeted field or property for animation. */
	private MemberInfo objMember;
	#endregion
	#endregion
	
	#region constructors
	/** Creates a tween animating the value of obj from begin to finish.
	 * @param	obj
	 * @param	func
	 * @param	begin
	 * @param	finish
	 * @param	duration
	 * @param	useSeconds
	 */
	public Tween(Tweenable obj, easing func, float begin , float finish, float duration, bool useSeconds)
	{
		init(obj, func, begin, finish, duration, useSeconds);
	}

	/** Creates a linear tween from 0 to 1 lasting one second.
	 * @param	obj
	 */
	public Tween(Tweenable obj)
	{
		init(obj, new easing(None.easeNone), 0, 1, 1, true);
	}
	#endregion
	
	#region setters/getters
	/** Current time of the tween.
	 * @return
	 */
	public float time
	{
		get
		{
			return _time;
		}
		set
		{
			float t = value;
			if(t > duration)
			{
				if(looping)
				{
					rewind(t - _duration);
					update();
					obj.onMotionLooped(this);
				}
				else
				{
					if(useSeconds)
					{
						_time = _duration;
						update();
					}
					stop();
					obj.onMotionFinished(this);
				}
			}
			else if(t < 0)
			{
				rewind();
				update();
			}
			else
			{
				_time = t;
				update();
			}
		}
	}
	
	/** Duration of the tween. Should be greater than 0 to animate properly.
	 * @return
	 */
	public float duration
	{
		get
		{
			return _duration;
		}
		set
		{
			_duration = (value <= 0) ? float.PositiveInfinity : value;
		}
	}
	
	/** Frames per second.
	 * @return
	 */
	public float FPS
	{
		get
		{
			return _fps;
		}
		set
		{
			bool wasPlaying = isPlaying;
			stopTween();
			_fps = value;
			if(wasPlaying)
			{
				startTween();
			}
		}
	}
	//position will be set to the new property, but will not send start or end events
    void setPosition(float p)
    {
		obj.value = p;
        obj.onMotionChanged(this);
    }
	/** Returns true if the Tween is currently running.
	 * @return
	 */
	public bool IsRunning()
	{
		return running;
	}
	
	/** Current value of animated property. Note that when doing position=n the timing of 
	 * tween won't be affected. Only animated property will be changed to new value.
	 * @return
	 */
	public float position
	{
		get
		{
			return getPosition();
		}
		set
		{
			setPosition(value);
		}
	}
	
	/** Gets the position of the tween for the current time.
	 * @return
	 */
	public float getPosition()
	{
		return getPosition(0);
	}

	/** Gets the position of the tween for a given time.
	 * @param	t
	 * @return
	 */
	public float getPosition(float t)
	{
        if (t == 0)
        {
            t = _time;
        }
		
		return func(t, begin, change, _duration);

	}
	/** Ending value of animated property. Can be used to change target of animation on the fly.
	 * to do so set new <code>finish</code> value, reset tween and call start.
	 * @return
	 */
	public float finish
	{
		get
		{
			return begin + change;
		}
		set
		{
			change = value - begin;
		}
	}
	#endregion
	#region Methods
	private void init(Tweenable obj, easing func, float begin, float finish, float duration, bool useSeconds)
	{
		_startTime = getTimer();

		this.obj = obj;
        this.func = func;
		this.begin = begin;
		this.finish = finish;
		this.duration = duration;
		this.useSeconds = useSeconds;
	}
	
	/** Used to change target of animation on the fly. Starts the tween again from
	 * the current <code>position</code> to the new <code>finish</code> value.
	 * @param	finish
	 * @param	duration
	 */
	public void continueTo(float finish, float duration)
	{
		begin = position;
		this.finish = finish;
		if(duration != 0)
		{
			this.duration = duration;
		}
		start();
	}
	
	/** Convenient function to yoyo animation. It sets new final destination to the
	 * beginning and reset the animation.
	 */
	public void yoyo()
	{
		continueTo(begin, time);
	}
	#region Control Methods
	
	/** Starts the tween. */
	public void start()
	{
		rewind();
        startTween();
        obj.onMotionStarted(this);
	}
	
	/** Stops the tween. */
	public void stop()
	{
        stopTween();

        obj.onMotionStopped(this);
	}
	
	/** Resumes the tween from current time. */
	public void resume()
	{
		fixTime();
		startTween();
		obj.onMotionResumed(this);
	}
	
	/** Rewinds the tween to time 0. */
	public void rewind()
	{
		rewind(0);
	}
	
	/** Advances or rewinds the Tween instance to a new time.
	 * @param	t			New time for the Tween instance, in seconds if useSeconds is <strong>true</strong>, and frames if it is false.
	 */
	public void rewind(float t)
	{
		_time = t;
		fixTime();
		update();
	}

	/** Fastforwards the tween to end by setting time to duration. */
	public void fforward()
	{
		time = _duration;
		fixTime();
	}

	/** Moves the tween to next frame. The tween will be advanced by one frame if
	 * <code>useSeconds</code> is <strong>false</strong> or forwarded by time passing between frames if
	 * <code>useSeconds</code> is <strong>true</strong>
	 */
	public void nextFrame()
	{
		if(useSeconds)
		{
			time = getTimer() - _startTime;
		}
		else
		{
			time = this._time + 1;
		}
	}
	
	/** Moves the tween to prev frame - using <code>nextFrame()</code> and it's results in
	 * opposite direction.
	 */
	public void prevFrame()
	{
		if(!useSeconds)
		{
			time = this._time - 1;
		}
	}
	#endregion
	#endregion
	
	#region Private methods
	private void fixTime()
	{
		if(useSeconds)
		{
			_startTime = getTimer() - (_time);
		}
	}

    //Private methods
    private void update()
    {
            position = getPosition(_time);
    }
	
	private float getTimer()
	{
		return UnityEngine.Time.realtimeSinceStartup;
		
	}

    private void stopTween()
    {
        running = false;
        isPlaying = false;
    }

    private void startTween()
    {
        running = true;
        isPlaying = true;
    }
	public void updateTween()
    {
	   if(running)
	   {
		   nextFrame();
	   }
    }
	#endregion
	#region Class static variables
	#endregion
}
