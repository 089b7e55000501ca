/*
 * Base for the tests. Each test instance empties the shared FormManager stack, turns DEBUG off,
 * starts a fresh game through Main.Start, and gives it a 200-entry event table. Helpers define
 * events, run one script line, read the top SubForm and run frames. Tests run one at a time
 * because they share static state.
 */
using System;
using bririlin.common.cfg;
using bririlin.unity.form;
using data;
using form;
using main;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests{

// Starts the game as the program does, with an empty form stack and event table.
public class GameTest
{
	protected Main main_ = new Main();
	protected AppData apdat_;
	protected FormManager manager_ = FormManager.GetInstance();

	public GameTest()
	{
		while (manager_.GetFormsNum() > 0)
		{
			manager_.Pop(manager_.GetForm(0));
		}
		// DEBUG is static and some tests turn it on, so each test resets it.
		Config.DEBUG = false;
		main_.Start();
		apdat_ = AppData.apdat_;
		apdat_.eventData_ = new EventData[200];
	}

	protected void Event(int id, params int[][] script)
	{
		apdat_.eventData_[id] = new EventData{id_ = id, execsScript_ = script};
	}

	protected SubForm Run(params int[] line)
	{
		return apdat_.ExecuteScript(line, false, null, null, null);
	}

	protected SubForm Top()
	{
		return (SubForm)manager_.GetTopForm();
	}

	protected String Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			main_.Update();
		}
		// The screen holds only the last frame's drawing, since DrawAllForms clears it first.
		return manager_.screen_.ToString();
	}
}
}
