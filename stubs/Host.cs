// Stand-in for the engine that hosts the game: starts it, runs 60 frames and prints what the last
// frame drew on the screen.
using System;
using bririlin.unity.form;

public class Host
{
	static void Main(string[] args)
	{
		main.Main game = new main.Main();
		game.Start();
		for (int i = 0; i < 60; i++)
		{
			game.Update();
		}
		Console.WriteLine(FormManager.GetInstance().screen_);
	}
}
