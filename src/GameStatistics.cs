/*
 * Tracks session and lifetime flight time, distance, landings and crashes for the player's plane,
 * and shows them in a UI text each physics step. Awake loads the lifetime totals from PlayerPrefs
 * and seeds any missing key with zero. FixedUpdate accumulates and formats the values, StatsText
 * renders them, and OnDestroy writes the totals back. The plane is read from PlaneBody.com only in
 * Awake. If it does not exist by then, no distance, landing or crash is ever counted.
 */
using System;
using UnityEngine;

[Serializable]
public class GameStatistics : MonoBehaviour
{
	// Fields
	
	[NonSerialized]
	public static GameStatistics com;
	
	private PlaneBody pb;
	public UnityEngine.UI.Text uiText;
	private float flightTime;
	private float totalFlightTime;
	private float hours;
	private float minutes;
	private float seconds;
	private String flightTimeString = String.Empty;
	private String totalFlightTimeString = String.Empty;
	private float flightMiles;
	private float totalFlightMiles;
	private bool hasLanded = true;
	private float landings;
	private float totalLandings;
	private bool planeCrashed;
	private float totalCrashes;
	
	// Methods
	
	public virtual void Awake()
	{
		gameObject.name = "UI Camera";
		com = this;
		if (PlaneBody.com) {pb = PlaneBody.com;}
		if (PlayerPrefs.HasKey("PLAYER_TOTAL_FLIGHT_TIME")) {totalFlightTime = PlayerPrefs.GetFloat("PLAYER_TOTAL_FLIGHT_TIME");} else {PlayerPrefs.SetFloat("PLAYER_TOTAL_FLIGHT_TIME", 0);}
		if (PlayerPrefs.HasKey("PLAYER_TOTAL_FLIGHT_MILES")) {totalFlightMiles = PlayerPrefs.GetFloat("PLAYER_TOTAL_FLIGHT_MILES");} else {PlayerPrefs.SetFloat("PLAYER_TOTAL_FLIGHT_MILES", 0);}
		if (PlayerPrefs.HasKey("PLAYER_TOTAL_FLIGHT_LANDINGS")) {totalLandings = PlayerPrefs.GetFloat("PLAYER_TOTAL_FLIGHT_LANDINGS");} else {PlayerPrefs.SetFloat("PLAYER_TOTAL_FLIGHT_LANDINGS", 0);}
		if (PlayerPrefs.HasKey("PLAYER_TOTAL_FLIGHT_CRASHES")) {totalCrashes = PlayerPrefs.GetFloat("PLAYER_TOTAL_FLIGHT_CRASHES");} else {PlayerPrefs.SetFloat("PLAYER_TOTAL_FLIGHT_CRASHES", 0);}
	}
	
	public virtual void FixedUpdate()
	{
		flightTime += UnityEngine.Time.deltaTime;
		totalFlightTime += UnityEngine.Time.deltaTime;
		// Splits seconds into clamped fields; for example 3725 s gives 1 h, 2 min and 5 s, shown
		// as "01:02:05". Hours cap at 59, so any longer time displays 59 hours.
		hours = Mathf.Clamp(Mathf.Floor(flightTime / 3600), 0, 59);
		minutes = Mathf.Clamp(Mathf.Floor(flightTime % 3600 / 60), 0, 59);
		seconds = Mathf.Clamp(Mathf.Floor(flightTime % 3600 % 60), 0, 59);
		flightTimeString = hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
		hours = Mathf.Clamp(Mathf.Floor(totalFlightTime / 3600), 0, 59);
		minutes = Mathf.Clamp(Mathf.Floor(totalFlightTime % 3600 / 60), 0, 59);
		seconds = Mathf.Clamp(Mathf.Floor(totalFlightTime % 3600 % 60), 0, 59);
		totalFlightTimeString = hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
		// Miles per hour divided by 3600 gives miles per second, which is then scaled by the step
		// time; 120 mph over 0.02 s adds about 0.000667 miles. The UI speed is used when the input
		// option asks for it and is above 0.02; otherwise the metrics speed is used.
		if (pb != null) {if (InputGUI.com.useUIMPH && (pb.metrics.uiMPH > 0.02f)) {flightMiles += pb.metrics.uiMPH / 60 / 60 * UnityEngine.Time.deltaTime;totalFlightMiles += pb.metrics.uiMPH / 60 / 60 * UnityEngine.Time.deltaTime;} else if (pb.metrics.mph > 0.02f) {flightMiles += pb.metrics.mph / 60 / 60 * UnityEngine.Time.deltaTime;totalFlightMiles += pb.metrics.mph / 60 / 60 * UnityEngine.Time.deltaTime;}}
		// hasLanded works as a latch with hysteresis. A landing counts once when the plane is
		// grounded below 5 mph, and the latch re-arms only when airborne above 15 mph, so slow
		// rolling never counts twice. It starts true, so starting on the ground adds no landing.
		if (pb != null && pb.dynamics.planeIsLanded && pb.metrics.mph < 5 && hasLanded == false) {hasLanded = true;landings++;totalLandings++;} else if (pb != null && !pb.dynamics.planeIsLanded && pb.metrics.mph > 15 && hasLanded) {hasLanded = false;}
		// planeCrashed is never cleared here, so at most one crash counts per instance.
		if (pb != null && !pb.engine.is_ok && planeCrashed == false) {planeCrashed = true;totalCrashes++;}
		StatsText();
	}
	
	public virtual void StatsText()
	{
		// Lists the session time, miles and landings, then a blank line, then the lifetime time,
		// miles, landings and crashes, one per line in that fixed order.
		if (uiText != null) {uiText.text = "<color=yellow>" + flightTimeString + "</color>\n" + "<color=yellow>" + Mathf.Floor(flightMiles).ToString() + "</color>\n" + "<color=yellow>" + landings.ToString() + "</color>\n" + "\n" + "<color=yellow>" + totalFlightTimeString + "</color>\n" + "<color=yellow>" + Mathf.Floor(totalFlightMiles).ToString() + "</color>\n" + "<color=yellow>" + Mathf.Floor(totalLandings).ToString() + "</color>\n" + "<color=yellow>" + Mathf.Floor(totalCrashes).ToString() + "</color>\n";}
	}
	
	public virtual void OnDestroy()
	{
		// Totals are floored before saving, so each save drops the fractional seconds and miles.
		PlayerPrefs.SetFloat("PLAYER_TOTAL_FLIGHT_TIME", Mathf.Floor(totalFlightTime));
		PlayerPrefs.SetFloat("PLAYER_TOTAL_FLIGHT_MILES", Mathf.Floor(totalFlightMiles));
		PlayerPrefs.SetFloat("PLAYER_TOTAL_FLIGHT_LANDINGS", Mathf.Floor(totalLandings));
		PlayerPrefs.SetFloat("PLAYER_TOTAL_FLIGHT_CRASHES", Mathf.Floor(totalCrashes));
	}
}
