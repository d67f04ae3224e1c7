/*
 * A serializable clock that keeps hours, minutes and fractional seconds, measured against a second
 * TimeOfDay that gives the length of a day. Update adds elapsed time and carries seconds into
 * minutes and minutes into hours. When the hours reach the day length's hours, the clock resets to
 * zero and reports a new day. ToPercent and the comparison operators work on total seconds.
 */
using UnityEngine;
using System;

[Serializable]
public class TimeOfDay {

	internal const int SECONDS_IN_MINUTE = 60;
	internal const int MINUTES_IN_HOUR = 60;
	internal const int SECONDS_IN_HOUR = 3600;

	[SerializeField]
	private int hours;
	[SerializeField]
	private int minutes;
	[SerializeField]
	private float seconds;

	private TimeOfDay totalTimeInDay;

	public TimeOfDay(TimeOfDay todTotalTimeInDay) {
		totalTimeInDay = todTotalTimeInDay;
	}

	public float ToSeconds() {
		return hours * SECONDS_IN_HOUR + minutes * SECONDS_IN_MINUTE + seconds;
	}

	/// <summary>
	/// Gives the fraction of the day that has passed, e.g. 6:00:00 in a 24-hour day gives 21600 /
	/// 86400 = 0.25.
	/// </summary>
	public float ToPercent() {
		return ToSeconds() / totalTimeInDay.ToSeconds();
	}

	// Advances the clock; returns true when a new day has started.
	public bool Update(float dt) {
		seconds += dt;
		// Carries whole minutes out of seconds, e.g. seconds reaching 125 becomes 5 and minutes
		// rises by 2. Only the day length's hours field decides the rollover.
		while(seconds >= SECONDS_IN_MINUTE) {
			seconds -= SECONDS_IN_MINUTE;
			minutes++;
			while(minutes >= MINUTES_IN_HOUR) {
				minutes -= MINUTES_IN_HOUR;
				hours++;
				if(hours >= totalTimeInDay.hours) {
					// Any seconds still left over are dropped by the reset.
					ResetDay();
					return true;
				}
			}
		}
		return false;
	}

	private void ResetDay() {
		hours = 0;
		minutes = 0;
		seconds = 0.0f;
	}

	public void Print() {
		Debug.Log("Current time of day is: " + hours + ":" + minutes + ":" + seconds);
	}

	/// <summary>
	/// Both arithmetic operators change tod1's fields in place and return tod1 itself, with no
	/// carrying of overflowing or negative fields.
	/// </summary>
	public static TimeOfDay operator +(TimeOfDay tod1, TimeOfDay tod2) {
		tod1.hours += tod2.hours;
		tod1.minutes += tod2.minutes;
		tod1.seconds += tod2.seconds;
		return tod1;
	}

	public static TimeOfDay operator -(TimeOfDay tod1, TimeOfDay tod2) {
		tod1.hours -= tod2.hours;
		tod1.minutes -= tod2.minutes;
		tod1.seconds -= tod2.seconds;
		return tod1;
	}

	public static bool operator <(TimeOfDay tod1, TimeOfDay tod2) {
		return tod1.ToSeconds() < tod2.ToSeconds();
	}

	public static bool operator >(TimeOfDay tod1, TimeOfDay tod2) {
		return tod1.ToSeconds() > tod2.ToSeconds();
	}
}
