/*
 * Weekday, hour and minute of a raid boundary. Validate accepts weekday 0–6, hour 0–23 and minute
 * 0–59.
 */
using UnityEngine;
using NETWORK;
using NETWORK.Protocol;

public struct RaidSchedule
{
	public int tm_wday;
	public int tm_hour;
	public int tm_min;

	public void Init()
	{
		tm_wday = 0;
		tm_hour = 0;
		tm_min = 0;
	}

	public bool Validate()
	{
		if(tm_wday < 0 || tm_wday > 6)
			return false;
		if(tm_hour < 0 || tm_hour > 23)
			return false;
		if(tm_min < 0 || tm_min > 59)
			return false;
		return true;
	}
}
