/*
 * Button prints the whole-day difference between two fixed dates.
 */
using UnityEngine;
using System;

public class TestTime : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnGUI(){

		if( GUILayout.Button("ShowTime")){
			DateTime dt1 = new DateTime (2015, 8, 22);
			DateTime dt2 = new DateTime (2015, 10, 22);
			// The later date is passed as dateStart, so the printed count is negative.
			print (DateDiff (dt2, dt1));
		}
	
	}

	static int DateDiff(DateTime dateStart, DateTime dateEnd)
	{
		// The short-date round trip drops the time of day, in the current culture's format.
		DateTime start = Convert.ToDateTime(dateStart.ToShortDateString());
		DateTime end = Convert.ToDateTime(dateEnd.ToShortDateString());
		return end.Subtract(start).Days;

	}

}
