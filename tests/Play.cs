using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started through the host's builders in a fresh process state, driven by typed commands.
/// </summary>
public sealed class Play : IDisposable
{
	static readonly Type[] mStatics = { typeof(GameData), typeof(GameParam), typeof(ScoreManager), typeof(TutorialManager), typeof(SceneMenu), typeof(FieldManager) };
	static List<KeyValuePair<FieldInfo, object>> mInitial;
	readonly TextWriter mConsole = Console.Out;
	public readonly StringWriter Output = new StringWriter();
	public readonly string Prefs;

	/// <summary>A new process: statics as at load, then the scene with its saved progress.</summary>
	public Play(string scene, string prefs = null, Action before = null)
	{
		Prefs = prefs ?? Path.GetTempFileName();
		if (prefs == null) File.Delete(Prefs);
		if (mInitial == null)
		{
			mInitial = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type type in mStatics)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!field.IsLiteral && !field.IsInitOnly) mInitial.Add(new KeyValuePair<FieldInfo, object>(field, Copy(field.GetValue(null))));
		}
		foreach (KeyValuePair<FieldInfo, object> entry in mInitial) entry.Key.SetValue(null, Copy(entry.Value));
		GoogleIAB.AnswerPaidForTest(false);
		Engine.Errors.Clear();
		UnityEngine.Random.seed = 1;
		PlayerPrefs.path = Prefs;
		Console.SetOut(Output);
		Program.Out = Output;
		if (before != null) { GameData.Init(); before(); }
		Program.Start(scene);
	}

	static object Copy(object value)
	{
		if (value is IList list && value is not Array) return Activator.CreateInstance(value.GetType(), list);
		return value is Array array ? array.Clone() : value;
	}

	public Play Do(params string[] lines)
	{
		foreach (string line in lines) Program.Execute(line);
		return this;
	}

	public T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
	public string Text(string name) { return Find<UILabel>(name).text; }
	public bool Active(string name) { return GameObject.Find(name) != null; }
	public PlayerControll Player { get { return Find<PlayerControll>("player"); } }

	/// <summary>Places an enemy as a wave does and returns it after its first frame.</summary>
	public EnemyControll Spawn(EnemyManager.ID id, float x, float z = 0)
	{
		EnemyManager.AssignEnemy(id, new Vector3(x, 0, z), Vector3.zero);
		Object[] all = Object.FindObjectsOfType(typeof(EnemyControll));
		Do("frames 1");
		return (EnemyControll)all[all.Length - 1];
	}

	/// <summary>A game past its first tutorial, with the given setup.</summary>
	public static Play Game(Action before = null)
	{
		return new Play("SceneGame", null, () => { GameData.SetFirstPlay(true); if (before != null) before(); });
	}

	/// <summary>Output written since the last call.</summary>
	public string Take()
	{
		string text = Output.ToString();
		Output.GetStringBuilder().Clear();
		return text;
	}

	public void Dispose()
	{
		Console.SetOut(mConsole);
		Assert.Empty(Engine.Errors);
	}
}
