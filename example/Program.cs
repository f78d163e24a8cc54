// The engine's part: builds the scene in code, runs Start, Update and coroutines, and turns typed
// commands into the player's mouse, keys and clicks and into the physics' trigger events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Every object made here gets Start once, in creation order, and gets Update after each command
// while it is active.
var objects = new List<GameObject>();
GameObject Make(string tag, Vector3 position, bool active = true)
{
	var go = new GameObject { tag = tag };
	go.transform.position = position;
	// Inactive objects skip Update and are not found by FindGameObjectsWithTag or
	// FindObjectOfType.
	go.SetActive(active);
	objects.Add(go);
	return go;
}

Make("MainCamera", new Vector3(0, 1, -2)).AddComponent<Camera>();
var menu = Make("Untagged", Vector3.zero).AddComponent<MainMenu>();
menu.PlayerNamesPanel = Make("Untagged", Vector3.zero, false);
menu.EndGamePanel = Make("Untagged", Vector3.zero, false);
// These UI parts are made with new, not AddComponent, so they belong to no object.
menu.Name1 = new InputField();
menu.Name2 = new InputField();
menu.EndGameText = new Text();

var ballGo = Make("Ball", Vector3.zero);
var ballBody = ballGo.AddComponent<Rigidbody>();
var ballCollider = ballGo.AddComponent<Collider>();
var ball = ballGo.AddComponent<Ball>();

// Rows 0 to 3 hold row + 1 pins each, 10 in all; row 3 sits at z = 18.78, with x running from
// -0.45 to 0.45 in steps of 0.3.
for (var row = 0; row < 4; row++)
{
	for (var i = 0; i <= row; i++)
	{
		var pin = Make("Cylinder", new Vector3((i - row / 2f) * 0.3f, 0, 18 + row * 0.26f));
		pin.AddComponent<Rigidbody>();
		pin.AddComponent<Collider>();
	}
}

// SendMessage on this object reaches all three controllers, so a knock goes to each one that has
// OnTriggerExit.
var gameGo = Make("Untagged", new Vector3(0, 0, 18.4f));
gameGo.AddComponent<CylinderController>();
var game = gameGo.AddComponent<GameController>();
var state = gameGo.AddComponent<GameStateManager>();
game.Ball = ball;
game.Player1Name = new Text();
game.Player1Points = new Text();
game.Player2Name = new Text();
game.Player2Points = new Text();
game.TurnCountText = new Text();
game.InfoText = new Text();

var borders = new Dictionary<string, GameObject>();
foreach (Boarder.Type type in Enum.GetValues(typeof(Boarder.Type)))
{
	var border = Make("Untagged", new Vector3(0, 0, 20)).AddComponent<Boarder>();
	border.BorderType = type;
	border.Ball = ball;
	borders[type.ToString()] = border.gameObject;
}

var running = true;
Application.quitting += () => running = false;
objects.ForEach(o => o.SendMessage("Start"));

string Label(Text name, Text points) => (name.color.Equals(Color.green) ? "*" : "") + name.text + points.text;

string line;
while (running && (line = Console.ReadLine()) != null)
{
	// Splitting into at most three words lets a name hold spaces; a blank line leaves words empty,
	// and words[0] then throws into the catch below.
	var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
	// Clearing these makes a drag or a key press last for this one frame only.
	Input.axes.Clear();
	Input.keyDown = KeyCode.None;
	try
	{
		switch (words[0])
		{
			case "play": menu.OnPlayButtonClick(); break;
			case "exit": menu.OnExitButtonClick(); continue;
			case "reset": state.ResetState(); break;
			// Player 1 or 2 maps to index 0 or 1; any other number throws and is reported.
			case "name": new[] { menu.Name1, menu.Name2 }[int.Parse(words[1]) - 1].text = words[2]; break;
			case "grab": ball.OnPointerDown(); break;
			case "release": ball.OnPointerUp(); break;
			case "drag":
				Input.axes["Mouse X"] = float.Parse(words[1]);
				Input.axes["Mouse Y"] = float.Parse(words[2]);
				break;
			case "key": Input.keyDown = Enum.Parse<KeyCode>(words[1], true); break;
			case "knock":
				// Takes the first n pins still false in Cylinders. The list is fixed first, so a
				// handler that changes Cylinders cannot break the loop.
				foreach (var pin in game.Cylinders.Where(c => !c.Value).Select(c => c.Key).Take(int.Parse(words[1])).ToList())
				{
					gameGo.SendMessage("OnTriggerExit", pin.GetComponent<Collider>());
				}
				break;
			case "enter": borders[words[1]].SendMessage("OnTriggerEnter", ballCollider); break;
			case "wait": Time.Advance(float.Parse(words[1])); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}
	catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is KeyNotFoundException)
	{
		Console.WriteLine("missing or wrong value: " + line);
	}
	// Update runs after every command but exit, failed and unknown ones included.
	objects.Where(o => o.activeSelf).ToList().ForEach(o => o.SendMessage("Update"));
	// The end panel text comes first, then hidden while the menu object is off, then whichever
	// menu panel shows.
	var screen = menu.EndGamePanel.activeSelf ? menu.EndGameText.text
		: !menu.gameObject.activeSelf ? "hidden" : menu.PlayerNamesPanel.activeSelf ? "names panel" : "menu";
	Console.WriteLine($"{Label(game.Player1Name, game.Player1Points)} | {Label(game.Player2Name, game.Player2Points)} | tour {game.TurnCountText.text} | {game.InfoText.text} | {screen} | speed {ballBody.velocity} | camera {Camera.main.transform.position} | ball {ball.transform.position}");
}
