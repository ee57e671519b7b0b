/*
 * Tracks outstanding requests by string identifier together with the time each was locked. After
 * 0.2 seconds of accumulated frame time, Update shows the Connecting indicator while any tracked
 * request is older than RESPONT_DURATION. Initialize must run before Lock, UnLock or Update touch
 * the shared static dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PacketLocker : MonoBehaviour {

    /// <summary>
    /// Update compares this against a difference in DateTime ticks of 100 ns each, so 20 equals 2
    /// microseconds.
    /// </summary>
    public const long RESPONT_DURATION = 20;
    public float LastUpdateTime = 0;
    bool bActive;
	void Start () {
	
	}
    public static Dictionary<string, DateTime> responseToRequest;
    public static void Initialize()
    {
        responseToRequest = new Dictionary<string, DateTime>();
    }

    public static void Lock(string identifier)
    {
        // A duplicate Lock is logged and ignored, which keeps the original timestamp.
        if (responseToRequest.ContainsKey(identifier))
        {
            CpDebug.Log("PacketLocker::Lock() ");
            return;
        }

        responseToRequest.Add(identifier, DateTime.Now);
    }

    public static void UnLock(string identifier)
    {
        if (!responseToRequest.ContainsKey(identifier))
        {
            CpDebug.Log("PacketLocker::UnLock() ");
            return;
        }

        responseToRequest.Remove(identifier);
    }

	// Update is called once per frame
	void Update () {

        // Nothing is checked while bActive is false.
        if (!bActive)
            return;

		LastUpdateTime += Time.deltaTime;
        
		if(LastUpdateTime >=0.2f)
        {
            var requestsTobeRemoved = false;

		    foreach (var request in responseToRequest)
            {
                // One entry past the limit is enough, because the flag is never cleared inside the
                // loop.
                if (DateTime.Now.Ticks - request.Value.Ticks > RESPONT_DURATION)
                {
                    requestsTobeRemoved = true;
                }
            }

            if (requestsTobeRemoved)
            {
                Connecting.Show(true);
            }
            else
            {
                Connecting.Show(false);
            }

        }

	}
}
