/*
 * Trigger zones the ball can enter. Each one stops the camera from following the ball. Every type
 * but CameraStopFollow also waits, then advances the game state once; FailThrow blocks repeat
 * entries while it waits.
 */
using System.Collections;
using UnityEngine;

public class Boarder : MonoBehaviour
{
	public Ball Ball;

	public enum Type
	{
		FailBoarder,
		CameraStopFollow,
		End
		
	}
	public Type BorderType;
	private bool FailThrow = false;
	public float Delay = 2f;

	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag=="Ball" && !FailThrow)
		{
			if (BorderType != Type.CameraStopFollow)
			{
				FailThrow = true;
				StartCoroutine(ResetBall());
			}

			Ball.cameraFollow = false;
		}
	}

	IEnumerator ResetBall()
	{
		// End waits 4 seconds and the other types wait 2, which overrides any Delay value set in
		// the inspector.
		Delay = BorderType == Type.End ? 4 : 2;
		yield return new WaitForSeconds(Delay);
		Singleton<GameStateManager>.Instance.Proceed();
		FailThrow = false;
	}
}
