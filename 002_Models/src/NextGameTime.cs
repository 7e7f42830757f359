/*
 * Data-contract model holding a single UTC start time, which each new instance sets to the current
 * moment.
 */
using System;
using TournamentUtils.Models;
using UnityUtils;

[System.Runtime.Serialization.DataContract]
public class NextGameTime: JsonBase
{
	public NextGameTime()
	{
        StartTime = DateTime.UtcNow;
	}

    [System.Runtime.Serialization.DataMember]
    public DateTime StartTime
    {
        get;
        set;
    }
}
