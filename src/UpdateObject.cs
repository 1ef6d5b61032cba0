/*
 * Drives a callback for a set time, or with no limit, through UpdateManager calling tick. Each
 * Start method zeroes the elapsed time, stores the duration (-1 means no limit) and registers tick
 * in the update, late update or coroutine queue. Each tick passes that call's delta to onTick
 * until the summed time reaches the duration. It then raises onFinishedUpdate, drops both handlers
 * and schedules this object for destruction.
 */
using UnityEngine;

public class UpdateObject : MonoBehaviour
{
	public delegate void OnFinishedUpdate();
	public delegate void OnTick(float time);

	public event OnFinishedUpdate onFinishedUpdate;
	public event OnTick onTick;

	private float totalTime;
	private float currentTime;

	void Start()
	{
	}

	void Update()
	{
	}

	public void tick(float time)
	{
		currentTime += time;

		// With totalTime 2 and 0.5 per tick, the calls at 0.5, 1.0 and 1.5 raise onTick, and the
		// call at 2.0 finishes. A totalTime of -1 never finishes here.
		if( currentTime < totalTime || totalTime == -1 )
		{
			if( onTick != null )
				onTick((float)time);
		}
		else
		{
			if( onFinishedUpdate != null )
				onFinishedUpdate();
			onFinishedUpdate = null;
			onTick = null;
			UpdateManager.AddDestroy( this, 0f );
		}
	}

	public void StartUpdate( float time )
	{
		currentTime = 0.0f;
		totalTime = time;
		UpdateManager.AddUpdate( this, 0, new UpdateManager.OnUpdate( this.tick ) );
	}

	public void StartUpdate()
	{
		currentTime = 0.0f;
		totalTime = -1;
		UpdateManager.AddUpdate( this, 0, new UpdateManager.OnUpdate( this.tick ) );
	}

	public void StartLateUpdate( float time )
	{
		currentTime = 0.0f;
		totalTime = time;
		UpdateManager.AddLateUpdate( this, 0, new UpdateManager.OnUpdate( this.tick ) );
	}

	public void StartLateUpdate()
	{
		currentTime = 0.0f;
		totalTime = -1;
		UpdateManager.AddLateUpdate( this, 0, new UpdateManager.OnUpdate( this.tick ) );
	}

	public void StartUpdateCoroutine( float time )
	{
		currentTime = 0.0f;
		totalTime = time;
		UpdateManager.AddCoroutine( this, 0, new UpdateManager.OnUpdate( this.tick ) );
	}

	public void StartUpdateCoroutine()
	{
		currentTime = 0.0f;
		totalTime = -1;
		UpdateManager.AddCoroutine( this, 0, new UpdateManager.OnUpdate( this.tick ) );
	}

	public void StopUpdate()
	{
		if( onFinishedUpdate != null )
			onFinishedUpdate();
		UpdateManager.AddDestroy( this, 0f );
	}

}
