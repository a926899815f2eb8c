// The example: does Unity's part. It builds the scene, then runs the game at a fixed frame step from
// typed commands, one a line, and after each prints the objects that it showed (+) or hid (-):
//   press NAME / release NAME   the mouse pressed or released over that object (name or tag), one frame
//   wait SECONDS                frames pass
//   click METHOD [ARG]          a UI button: the public method of that name on the scene's component that has it
// An optional argument seeds the random trays. End of input, or Application.Quit, ends it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public const float Frame = 0.05f;

	public static void Main(string[] Args)
	{
		if (Args.Length > 0)
		{
			UnityEngine.Random.InitState(int.Parse(Args[0]));
		}
		GrillScene.Build();
		Host.Step(Frame);
		string Line;
		while (!Host.QuitRequested && (Line = Console.ReadLine()) != null)
		{
			try
			{
				Console.Write(Run(Line));
			}
			catch (Exception E)
			{
				Console.WriteLine("cannot " + Line + ": " + (E.InnerException ?? E).Message);
			}
		}
	}

	public static string Run(string Line)
	{
		string[] Words = Line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Dictionary<GameObject, bool> Before = Host.Objects.ToDictionary(G => G, G => G.activeSelf);
		switch (Words.FirstOrDefault())
		{
			case null:
				return "";
			case "press":
			case "release":
				GameObject Target = Host.Objects.FirstOrDefault(G => G.activeInHierarchy && (G.name == Words[1] || G.tag == Words[1]));
				if (Target == null)
				{
					return "no object " + Words[1] + " shows\n";
				}
				if (Words[0] == "press")
				{
					Host.Press(Target.transform.position);
				}
				else
				{
					Host.Release(Target.transform.position);
				}
				Host.Step(Frame);
				break;
			case "wait":
				for (int i = (int)Math.Round(float.Parse(Words[1], CultureInfo.InvariantCulture) / Frame); i > 0; i--)
				{
					Host.Step(Frame);
				}
				break;
			case "click":
				MonoBehaviour Owner = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().First(B => B.GetType().GetMethod(Words[1]) != null);
				MethodInfo Method = Owner.GetType().GetMethod(Words[1]);
				Method.Invoke(Owner, Method.GetParameters().Select((P, i) => Convert.ChangeType(Words[2 + i], P.ParameterType)).ToArray());
				Host.Step(Frame);
				break;
			default:
				return "unknown command " + Words[0] + "\n";
		}
		return Changes(Before);
	}

	/// <summary>Objects shown or hidden since Before; of a subtree that came or went, only its top.</summary>
	static string Changes(Dictionary<GameObject, bool> Before)
	{
		string Out = "";
		foreach (GameObject G in Before.Keys.Union(Host.Objects))
		{
			GameObject Parent = G.transform.parent?.gameObject;
			bool Was = Before.GetValueOrDefault(G), Is = Host.Objects.Contains(G) && G.activeSelf;
			if (Was != Is && (Parent is null || Before.ContainsKey(Parent) && Host.Objects.Contains(Parent)))
			{
				Out += (Is ? "+" : "-") + G.name + "\n";
			}
		}
		return Out;
	}
}
