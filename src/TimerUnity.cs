/*
 * Runs wall-clock countdown timers from a shared pool. Each TimerUnity adds itself to TimerPool
 * when constructed, and the pool ticks every timer each frame unless Pause is set. A tick calls
 * ElapsedAction while time remains and DoneAction once after the UTC end time has passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimerPool : SingletonUnity<TimerPool> {
    public List<TimerUnity> Timers = new List<TimerUnity>();

    public bool Pause { get; set; }

    protected TimerPool()
    {

    }


    private void Update()
    {
        if (Pause)
            return;

        foreach (TimerUnity tmg in Timers.ToArray())
        {
            tmg.Update();
        }
        Timers.RemoveAll(tmg => tmg.Done);
    }
}

public class TimerUnity {

    private DateTime EndTime;

    private bool m_bDone = false;

    public bool Done {
        get {
            return m_bDone;
        }
    }

    public Action DoneAction = null;
    public Action ElapsedAction = null;

    public TimerUnity()
    {
        TimerPool.Instance.Timers.Add(this);
        // A new timer ends at its creation time, so it fires DoneAction on its first tick unless a
        // SetTimer method is called first.
        EndTime = DateTime.UtcNow;
    }

    public TimerUnity(Action done)
    {
        TimerPool.Instance.Timers.Add(this);
        EndTime = DateTime.UtcNow;
        DoneAction = done;
    }

	public void SetTimerHours(float fHours) {
		EndTime = DateTime.UtcNow.AddHours(fHours);
	}
	
	public void SetTimerMinutes(float fMinutes) {
		EndTime = DateTime.UtcNow.AddMinutes(fMinutes);
	}

	public void SetTimerSecond(float fSecond) {
		EndTime = DateTime.UtcNow.AddSeconds(fSecond);
	}
	
	public void Update() {

		if (m_bDone)
			return;
		
		TimeSpan p = EndTime - DateTime.UtcNow;
		// The end time is in UTC, so time still passes while the pool is paused. A done timer
		// leaves the pool after the tick, and m_bDone is never reset.
		if (p < TimeSpan.Zero) {
			if (DoneAction != null)
				DoneAction();

			m_bDone = true;
		}
		else {
			if (ElapsedAction != null)
			{
				ElapsedAction();
			}
		}
	}
}
