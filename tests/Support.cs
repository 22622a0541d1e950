using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : IDisposable
{
	protected EngineTest()
	{
		Player.Reset();
		UnityEngine.Random.seed = 7;
	}

	public void Dispose()
	{
		Player.Reset();
	}

	// An object with components, made as a level's builder makes it.
	protected static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = null;
		Player.Build(() =>
		{
			go = new GameObject(name, components);
			if (parent != null)
				go.transform.parent = parent;
		});
		return go;
	}

	protected static void Click(float x, float y)
	{
		Player.SetMouse(x, y);
		Player.RunFrame();
		Player.SetMouseButton(true);
		Player.RunFrame();
		Player.SetMouseButton(false);
		Player.RunFrame();
	}

	protected static bool DrawnText(string text)
	{
		return Player.Drawn.Any(d => d.text == text);
	}

	protected static void NoErrors()
	{
		Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors.Select(e => e.ToString())));
	}
}
