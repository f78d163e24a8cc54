/*
 * Advances the game after a throw ends. A trigger zone calls Proceed after its delay, and Proceed
 * scores strikes, resets the ball and cylinders, and passes play between the two players. A tour
 * is one turn by each player, and setting CurrentTour also writes the number to the turn counter
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStateManager : Singleton<GameStateManager>
{
	public int NumberOfTours = 10;

	private int _currentTour = 1;

	public int CurrentTour
	{
		get { return _currentTour; }
		set
		{
			_currentTour = value;
			Singleton<GameController>.Instance.TurnCountText.text = _currentTour.ToString();
		}
	}

	void Start ()
	{
	
	}
	
	void Update () {
		
	}

	public void ResetState()
	{
		CurrentTour = 1;
	}
	public void Proceed()
	{
		var player = Singleton<GameController>.Instance.CurrentPlayer;

		// Throw has already been increased when the ball was released, so a value below 2 means
		// the turn's first throw has just ended.
		if (player.Throw < 2)
		{

			// All ten down on the first throw adds 10 bonus points on top of the 10 already scored
			// one by one (20 in total), and passes the turn at once.
			if (player.PointsInCurrentTurn == 10)
			{
				Singleton<GameController>.Instance.ShowMessage("STRIKE!!!");
				player.AddPoints(10);
				NextPlayer(player);



			}

			Singleton<GameController>.Instance.Ball.ResetBallPosition();
			Singleton<GameController>.Instance.CylinderController.HideLyingCylinders();
			return;
		}
		else
		{
			// A spare leaves no pin of the rack standing after the second throw.
			if (!Singleton<GameController>.Instance.Cylinders.ContainsValue(false))
			{
				Singleton<GameController>.Instance.ShowMessage("SPARE!!!");
			}

			NextPlayer(player);
		}
	}

	private void NextPlayer(Player player)
	{
		// Clearing the count makes this player's next turn start again at the first throw.
		player.Throw=0;
		// Tour increases only when play returns from Players[1] to Players[0]; after NumberOfTours
		// tours the result panel shows.
		var isFirstPlayer = Singleton<GameController>.Instance.Players.IndexOf(player)==0;

		Singleton<GameController>.Instance.CurrentPlayer =
			isFirstPlayer?Singleton<GameController>.Instance.Players[1]:Singleton<GameController>.Instance.Players[0];
		if (!isFirstPlayer)
		{
			CurrentTour++;
			if (CurrentTour>NumberOfTours)
			{
				Singleton<MainMenu>.Instance.ShowEndGamePanel();
			}

		}

		Singleton<GameController>.Instance.Ball.ResetBallPosition();
		Singleton<GameController>.Instance.CylinderController.ResetCylinders();
	}

}
