/*
 * Holds one player's name, score and throw counters, and shows the name and score in two UI texts.
 * The Name setter updates its text only when NameText is set. The Points setter leaves the text
 * alone, so AddPoints is what refreshes the shown score.
 */
using UnityEngine.UI;
using UnityEngine;

public class Player
{
	private string _name;
	private int _points;

	public int Throw;
	public Text NameText;
	public Text PointsText;
	public int PointsInCurrentTurn;

	public Player(){}

	public Player(string name, Text nameText, Text pointsText)
	{
		Name = name;
		Points = 0;
		Throw = 0;
		NameText = nameText;
		PointsText = pointsText;
		SetNameText(name);
		SetPointsText(Points);
	}

	public int Points
	{
		get { return _points; }
		set
		{
			_points = value;
		}
	}

	public string Name
	{
		get { return _name; }
		set { _name = value;
			if (NameText!= null)
			{
				NameText.text = _name+" ";
			}
		}
	}

	private void SetPointsText(int points)
	{
		// The score shows after a colon, for example ": 12".
		PointsText.text = ": " + points;
	}
	private void SetNameText(string name)
	{
		NameText.text = name + " ";
	}

	public void AddPoints(int points = 1)
	{
		Points += points;
		SetPointsText(Points);
	}

	public void SetTextColor(Color color)
	{
		NameText.color = color;
		PointsText.color = color;
	}
}
