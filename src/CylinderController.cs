/*
 * Tracks the objects tagged "Cylinder". It records each one's start pose and scores a point when
 * one leaves this object's trigger. Between throws it restores the cylinders or hides them.
 * Whether each cylinder is down is kept in the GameController's Cylinders dictionary, which this
 * class both sets and clears.
 */
using System.Collections.Generic;
using UnityEngine;

public class CylinderController : MonoBehaviour
{
	public  List<Cylinder> Cylinders = new List<Cylinder>();
	public class Cylinder
	{
		public GameObject CylinderGo;
		public Vector3 StartPosition;
		public Quaternion StartRotation;
	}

	void Start () {
		FindAllCylinders();
	}

	
	void OnTriggerExit(Collider collider)
	{
		// The flag check scores each cylinder at most once until ResetCylinders clears it; the
		// indexer needs the object to be a key, and GameController fills the keys from the same
		// tag.
		if (collider.tag == "Cylinder" && !Singleton<GameController>.Instance.Cylinders[collider.gameObject])
		{
			Singleton<GameController>.Instance.Cylinders[collider.gameObject] = true;

			Singleton<GameController>.Instance.CurrentPlayer.AddPoints();
			Singleton<GameController>.Instance.CurrentPlayer.PointsInCurrentTurn++;
		}
	}

	public void ResetCylinders()
	{		
			foreach (var c in Cylinders)
			{
				c.CylinderGo.SetActive(true);
				c.CylinderGo.GetComponent<Rigidbody>().velocity =Vector3.zero;
				// The body is kinematic while it is moved back to its start pose, so physics does
				// not act on it during the move, and is then made dynamic again.
				c.CylinderGo.GetComponent<Rigidbody>().isKinematic = true;
				c.CylinderGo.transform.rotation = c.StartRotation;
				c.CylinderGo.transform.position = c.StartPosition;
				c.CylinderGo.GetComponent<Rigidbody>().velocity = Vector3.zero;
				c.CylinderGo.GetComponent<Rigidbody>().isKinematic = false;
			Singleton<GameController>.Instance.Cylinders[c.CylinderGo] = false;

		}
		
	}

	private void FindAllCylinders()
	{
		foreach (var g in GameObject.FindGameObjectsWithTag("Cylinder"))
		{
			Cylinders.Add(new Cylinder
							{
							CylinderGo = g,
							StartPosition = g.transform.position,
							StartRotation = g.transform.rotation
			});
		}
	}

	/// <summary>
	/// Deactivates the cylinders flagged as knocked between a turn's first and second throw;
	/// ResetCylinders makes them active again.
	/// </summary>
	public void HideLyingCylinders()
	{
		foreach (var v in Singleton<GameController>.Instance.Cylinders)
		{
			if (v.Value)
			{
				v.Key.SetActive(false);
			}
		}
	}

}
