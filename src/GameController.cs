/*
 * Central game object. It builds two players from the main menu's name fields, keeps a knocked
 * flag for each cylinder, counts throws and picks the winner. Other classes reach it through
 * Singleton<GameController>.Instance. Ball calls Throw when the ball is released, and
 * GameStateManager reads CurrentPlayer, Players and Cylinders to run the turns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : Singleton<GameController>
{
	public Ball Ball;
	public CylinderController CylinderController;
	public Vector3 CameraStartPosition;
	
	private Player _currentPlayer;
	[Header("Gui Elements")]
		public Text Player1Name;
		public Text Player1Points;
		public Text Player2Name;
		public Text Player2Points;
		public Text TurnCountText;
		public Text InfoText;

	public List<Player> Players = new List<Player>() ;
	public Dictionary<GameObject, bool> Cylinders = new Dictionary<GameObject, bool>();

	public Player CurrentPlayer
	{
		get { return _currentPlayer; }
		// Turns the previous player's texts white and the new player's texts green; on the first
		// assignment there is no previous player, so the null-conditional skips the call.
		set {
					_currentPlayer?.SetTextColor(Color.white);
					_currentPlayer = value;
					_currentPlayer.SetTextColor(Color.green);
			}
	}

	public delegate void AddPointEvent();
	public static event AddPointEvent OnAddPointEvent;

	void Start ()
	{
		Initialize();
		// This captured position is where ResetBallPosition puts the camera back.
		CameraStartPosition = Camera.main.gameObject.transform.position;

	}
	
	void Update () {

	}

	private void Initialize()
	{
		Players.Add(new Player(Singleton<MainMenu>.Instance.Name1.text,Player1Name,Player1Points));
		Players.Add(new Player(Singleton<MainMenu>.Instance.Name2.text, Player2Name, Player2Points));
		CurrentPlayer = Players[0];
		FillCylinders(GameObject.FindGameObjectsWithTag("Cylinder"));
		// Replaces any reference set in the inspector with the component on this same object.
		CylinderController = GetComponent<CylinderController>();
		Singleton<GameStateManager>.Instance.CurrentTour = 1;

	}

	private void FillCylinders(GameObject[] cylinders)
	{
		foreach (var c in cylinders)
		{
			Cylinders.Add(c,false);
		}
	}

	public void Throw()
	{
		CurrentPlayer.Throw++;
		// Every release zeroes the turn score, so PointsInCurrentTurn counts only the cylinders
		// knocked down by the latest throw.
		CurrentPlayer.PointsInCurrentTurn = 0;
	}

	public void ShowMessage(string message)
	{
		StartCoroutine(ShowText(message, 1));
	}

	IEnumerator ShowText(string message, float duration)
	{
		InfoText.text = message;
		yield return new WaitForSeconds(duration);
		InfoText.text = string.Empty;
	}

	public bool CheckForDraw()
	{
		return Players[0].Points== Players[1].Points;
	}

	/// <summary>
	/// Equal scores return Players[1]; MainMenu calls CheckForDraw before it calls this method.
	/// </summary>
	public Player GetWinner()
	{
		if (Players[0].Points > Players[1].Points)
		{
			return Players[0];
		}

		return Players[1];
	}
}
