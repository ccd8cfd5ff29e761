/*
 * Provides three countdowns, each a singleton component that counts a configured number of minutes
 * from a start time saved as text in Progress. TimerCoins uses Time0 with timeAdsCoins, TimerVideo
 * uses Time2 with timeAdsVideo, and TimerVideoTrick uses Time1 with timeAdsVideo2. SetTimer saves
 * the current time and sets isEnable. Each frame, Update recomputes the remaining span and calls
 * StopTimer once it reaches zero, which clears isEnable and the saved time. Awake reloads the
 * saved start so a countdown survives a restart, and timer holds the remaining time as HH:MM:SS.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Таймер для бесплатных монет.
/// </summary>
public class TimerCoins : MonoBehaviour
{

	public static TimerCoins instance = null;

	DateTime finishTime;
	TimeSpan currentTimer;
	DateTime startFromTime;

	public string timer;

	[HideInInspector]  public bool isEnable;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy (gameObject);    
		}

		if (Progress.Time0 != string.Empty) {
			startFromTime = Convert.ToDateTime (Progress.Time0);
			// isEnable is restored only while the saved start is still within timeAdsCoins minutes
			// of now.
			if (startFromTime.AddMinutes (GameManager.instance.timeAdsCoins).Subtract(DateTime.Now).TotalSeconds > 0) {
				isEnable = true;
			}
		}
	}

	public void SetTimer()
	{
		isEnable = true;
		startFromTime = DateTime.Now;
		Progress.Time0 = startFromTime.ToString();
	}

	public void StopTimer()
	{
		isEnable = false;
		currentTimer = TimeSpan.Zero;
		Progress.Time0 = string.Empty;
	}

	void MakeTick()
	{
		currentTimer = startFromTime.AddMinutes(GameManager.instance.timeAdsCoins).Subtract(DateTime.Now);
	}

	void Update()
	{
		// timer is formatted before MakeTick runs, so it shows the span computed on the previous
		// frame.
		timer = CurrentTimer;

			MakeTick();

			// Runs every frame even without SetTimer. With no start time the span is negative, so
			// StopTimer keeps isEnable false and the saved time empty.
			if (currentTimer.TotalSeconds <= 0)
				StopTimer();
	}

	public string CurrentTimer {
		get{ 	
			// Hours drops whole days, so 90 minutes shows as 01:30:00 and 25 hours as 01:00:00.
			return string.Format("{0:D2}:{1:D2}:{2:D2}", currentTimer.Hours, currentTimer.Minutes, currentTimer.Seconds);
		}
	}


}


/// <summary>
/// Таймер для платных монет.
/// </summary>
public class TimerVideo : MonoBehaviour
{

	public static TimerVideo instance = null;

	DateTime finishTime;
	TimeSpan currentTimer;
	DateTime startFromTime;

	public string timer;

	[HideInInspector]  public bool isEnable;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy (gameObject);    
		}

		if (Progress.Time2 != string.Empty) {
			startFromTime = Convert.ToDateTime (Progress.Time2);
				if (startFromTime.AddMinutes (GameManager.instance.timeAdsVideo).Subtract(DateTime.Now).TotalSeconds > 0) {
					isEnable = true;
				}
		}
	}

	public void SetTimer()
	{
		isEnable = true;
		startFromTime = DateTime.Now;
		Progress.Time2 = startFromTime.ToString();
	}

	public void StopTimer()
	{
		isEnable = false;
		currentTimer = TimeSpan.Zero;
		Progress.Time2 = string.Empty;
	}

	void MakeTick()
	{
		currentTimer = startFromTime.AddMinutes(GameManager.instance.timeAdsVideo).Subtract(DateTime.Now);
	}

	void Update()
	{
		timer = CurrentTimer;

		MakeTick();

		if (currentTimer.TotalSeconds <= 0)
			StopTimer();
	}

	public string CurrentTimer {
		get{ 	
			return string.Format("{0:D2}:{1:D2}:{2:D2}", currentTimer.Hours, currentTimer.Minutes, currentTimer.Seconds);
		}
	}


}


/// <summary>
/// Таймер для платних монет.
/// </summary>
public class TimerVideoTrick : MonoBehaviour
{

	public static TimerVideoTrick instance = null;

	DateTime finishTime;
	TimeSpan currentTimer;
	DateTime startFromTime;

	public string timer;

	[HideInInspector]  public bool isEnable;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy (gameObject);    
		}

		// Unlike the other two timers, Awake here only reloads the start time and leaves isEnable
		// alone.
		if (Progress.Time1 != string.Empty) {
			startFromTime = Convert.ToDateTime (Progress.Time1);
		}
	}

	public void SetTimer()
	{
		isEnable = true;
		startFromTime = DateTime.Now;
		Progress.Time1 = startFromTime.ToString();
	}

	public void StopTimer()
	{
		isEnable = false;
		currentTimer = TimeSpan.Zero;
		Progress.Time1 = string.Empty;
	}

	void MakeTick()
	{
		currentTimer = startFromTime.AddMinutes(GameManager.instance.timeAdsVideo2).Subtract(DateTime.Now);
	}

	void Update()
	{
		timer = CurrentTimer;

		
		MakeTick();

		// isEnable is set on every frame while time remains, so this timer turns itself back on
		// from a saved start without an Awake check.
		if (currentTimer.TotalSeconds <= 0)
			StopTimer();
		else
			isEnable = true;
	}

	public string CurrentTimer {
		get{ 	
			return string.Format("{0:D2}:{1:D2}:{2:D2}", currentTimer.Hours, currentTimer.Minutes, currentTimer.Seconds);
		}
	}


}
