/*
 * Lets the player drag a ball with the mouse and then throw it, and tells the game controller that
 * a throw happened. From OnPointerDown to OnPointerUp the body is kinematic, Update moves it each
 * frame and stores the frame's speed in _velocity. OnPointerUp hands the body back to physics with
 * that speed, clamped. ResetBallPosition puts the ball and camera back at their start places; the
 * Space key and the turn flow in GameStateManager both call it.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
	private Rigidbody _rigidbody;
	public bool cameraFollow;
	public float BallStartPositionY = 2f;
	public float Speed = 0.5f;
	public float VelocityMultiplier =1f;
	private Vector3 _startPosition;
	private Vector3 _velocity = Vector3.zero;
	private bool _canControl;

	private void Update()
	{
		if (_canControl)
		{
			var deltaX = Input.GetAxis("Mouse X");
			var deltaY = Input.GetAxis("Mouse Y");
			// Mouse X moves x by a fixed 0.09 per axis unit, and Mouse Y moves z scaled by Speed;
			// for example, deltaY 2 with Speed 0.5 moves the ball 1 unit in z.
			var newPosition = new Vector3(transform.position.x + deltaX * 0.09f,
				transform.position.y,
				transform.position.z + deltaY * Speed);
			// The drag speed of this frame, which becomes the launch speed on release.
			_velocity = (newPosition - transform.position) / Time.deltaTime;
			_rigidbody.MovePosition(newPosition);
		}
		if (Input.GetKeyDown(KeyCode.Space))
		{
			ResetBallPosition();
			Singleton<GameController>.Instance.CylinderController.ResetCylinders();
		}

		if (Input.GetKeyDown(KeyCode.A))
		{
			Debug.Log(Singleton<GameController>.Instance.CurrentPlayer.Name + " have : " + Singleton<GameController>.Instance.CurrentPlayer.Points +" points   >> "+Singleton<GameController>.Instance.CurrentPlayer.Throw );
		}

		if (cameraFollow)
		{
			// Keeps the camera 1.5 units behind the ball in z at height 1.
			Camera.main.gameObject.transform.position = new Vector3(transform.position.x, 1, transform.position.z - 1.5f);
		}
	}

	void Start ()
	{
		_rigidbody = gameObject.GetComponent<Rigidbody>();
		// The position is recorded once here, and every reset returns the ball to it.
		_startPosition = transform.position;
	}

	public void OnPointerDown()
	{
		// Lifts the ball to BallStartPositionY and makes the body kinematic, so the MovePosition
		// call in Update drives it instead of gravity.
		transform.position = new Vector3(transform.position.x, BallStartPositionY, transform.position.z);
		_canControl = true;
		_rigidbody.isKinematic = true;
		_rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
	}
	public void OnPointerUp()
	{
		// Dynamic first, as a kinematic body takes no velocity; the last drag speed is the launch speed.
		_rigidbody.isKinematic = false;
		_rigidbody.velocity = _velocity * VelocityMultiplier;
		VelocityControl(_rigidbody);
		_rigidbody.constraints = RigidbodyConstraints.None;
		_canControl = false;
		Singleton<GameController>.Instance.Throw();
		
		cameraFollow = true;
	}

	public void ResetBallPosition()
	{
		transform.position = _startPosition;
		// After a reset z stays frozen until OnPointerUp releases all constraints.
		_rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
		_rigidbody.velocity = Vector3.zero;
		cameraFollow = false;
		Camera.main.gameObject.transform.position = Singleton<GameController>.Instance.CameraStartPosition;
	}

	private void VelocityControl(Rigidbody body)
	{
		// Each component is clamped to 0..20, so a backward or downward drag gives 0 on that axis;
		// for example, (-3, 5, 25) becomes (0, 5, 20).
		body.velocity = new Vector3(Mathf.Clamp(body.velocity.x, 0, 20),
				Mathf.Clamp(body.velocity.y, 0, 20),
				Mathf.Clamp(body.velocity.z, 0, 20));
		
	}
}
