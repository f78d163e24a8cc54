/*
 * Handles the menu buttons and the end-of-game panel. The first Play click shows the name panel.
 * The second click hides the menu and copies the typed names onto the two players.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : Singleton<MainMenu>
{
	public GameObject PlayerNamesPanel;
	public InputField Name1;
	public InputField Name2;

	public GameObject EndGamePanel;
	public Text EndGameText;

	void Start ()
	{
		
	}
	
	void Update ()
	{
	
	}

	public void OnPlayButtonClick()
	{
		if (PlayerNamesPanel.activeSelf)
		{
			gameObject.SetActive(false);
			Singleton<GameController>.Instance.Players[0].Name = Name1.text;
			Singleton<GameController>.Instance.Players[1].Name = Name2.text;
		}
		else
		{
			PlayerNamesPanel.SetActive(true);
		}

	}

	public void OnExitButtonClick()
	{
		Application.Quit();
	}

	public void ShowEndGamePanel()
	{
		EndGamePanel.SetActive(true);
		if (!Singleton<GameController>.Instance.CheckForDraw())
		{
			// A winner is named only when the points differ, so the tie case of GetWinner is never
			// shown.
			EndGameText.text = Singleton<GameController>.Instance.GetWinner().Name + " : win !!!";
		}
		else
		{
			EndGameText.text = "Draw !!!";
		}


	}
}
