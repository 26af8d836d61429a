/*
 * Singleton component that keeps its GameObject alive across scene loads once initialized, and
 * offers scheduling overloads taking a message plus a fire date or minutes.
 */
using UnityEngine;
using System;

public class LocalPushManager : MonoSingleton<LocalPushManager>
{
    void Start()
    {
    }

	public override void OnInitialize ()
	{
        DontDestroyOnLoad(this.gameObject);
	}

    public void ScheduleNotificationForiOSWithMessage( string text, DateTime fireDate )
    {
    }

    public void ScheduleNotificationForiOSWithMessage(string text, int Minute)
    {
    }

    void Update()
    {
    }
}
