/*
 * Drives waypoint tracking and recovery for an AI car. Start finds the waypoint container by name,
 * collects its child transforms and schedules stuck checks to begin after 10 seconds. Each frame
 * NavigateTowardsWaypoint advances the target and stores the previously passed waypoint in
 * wayPoint, which serves both as the heading reference and as the reset point. If the car's
 * forward differs from that waypoint's forward by more than MaxAngle, the car is reset 2 seconds
 * later. Separately, AutoReset reruns every 3 seconds and resets the car when it hasn't moved a
 * whole unit.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Extensions = UnityScript.Lang.Extensions;

[Serializable]
public class AiCarReset : MonoBehaviour
{
	public GameObject waypointContainer;

	private Transform[] waypoints;

	private int currentWaypoint;

	public Transform wayPoint;

	public int myWayPoint;

	public float dist = 5;

	/// <summary>
	/// Cleared while a wrong-way reset is pending, so Update doesn't start another coroutine every
	/// frame during the 2-second wait.
	/// </summary>
	private bool reset = true;

	public int mag;

	public int MaxAngle = 90;

	public int angle;

	public AiCarReset() {
	}

	public virtual void Start ()
	{
		waypointContainer = GameObject.Find("WayPoint Container");
		GetWaypoints();
		StartCoroutine(StartReset());
	}

	public virtual void Update ()
	{
		// Must run before the angle check because it assigns wayPoint, which is unset until then.
		NavigateTowardsWaypoint();
		angle = (int) Vector3.Angle(wayPoint.transform.forward, transform.forward);
		if (angle > MaxAngle && reset)
			StartCoroutine(WrongWayReset());
	}

	public virtual void GetWaypoints ()
	{
		waypoints = waypointContainer.GetComponentsInChildren<Transform>();
		int i = 0;
		Transform[] transforms = waypointContainer.GetComponentsInChildren<Transform>();
		for (int k = 0; k < transforms.Length; k++)
		{
			Transform child = transforms[k];
			if (child != waypointContainer.transform)
			{
				waypoints[i] = child;
				i++;
			}
		}
	}

	public virtual void NavigateTowardsWaypoint ()
	{
		// Uses the car's own height for the target, so only horizontal offset in local space
		// counts against dist.
		Vector3 relativePosition = transform.InverseTransformPoint(new Vector3(waypoints[currentWaypoint].position.x, transform.position.y, waypoints[currentWaypoint].position.z));
		if (currentWaypoint > 0)
			wayPoint = waypoints[currentWaypoint - 1];
		else
			wayPoint = waypoints[currentWaypoint];
		if (relativePosition.magnitude < dist)
		{
			currentWaypoint++;
			// Unlike currentWaypoint, this count never wraps back to zero.
			myWayPoint++;
			if (currentWaypoint >= Extensions.get_length(waypoints))
				currentWaypoint = 0;
		}
	}

	public virtual void ResetCar ()
	{
		Debug.Log ("AI_CarReset");
		transform.position = wayPoint.position;
		transform.rotation =  wayPoint.rotation;
	}

	/// <summary>
	/// Positions are truncated to whole units and compared 3 seconds apart. For example, x 10.2 and
	/// 10.9 both become 10, so movement within a unit counts as stuck. The check then starts again,
	/// so it keeps looping.
	/// </summary>
	public virtual IEnumerator AutoReset ( Vector3 mypos  )
	{
		int x = (int) mypos.x;
		int y = (int) mypos.y;
		int z = (int) mypos.z;
		yield return new WaitForSeconds(3);
		int newx = (int) transform.position.x;
		int newy = (int) transform.position.y;
		int newz = (int) transform.position.z;
		if (x == newx && y == newy && z == newz)
			ResetCar();
		CheckReset();
	}

	public virtual void CheckReset ()
	{
		StartCoroutine(AutoReset(transform.position));
	}

	public virtual IEnumerator StartReset ()
	{
		yield return new WaitForSeconds(10);
		StartCoroutine(AutoReset(transform.position));
	}

	public virtual IEnumerator WrongWayReset ()
	{
		reset = false;
		yield return new WaitForSeconds(2);
		ResetCar();
		reset = true;
	}

    public virtual void Main()
    {
    }
}
