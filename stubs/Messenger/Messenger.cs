// Replacement for the Messenger event hub: named events with listeners of Action or Action<T>.
using System;
using System.Collections.Generic;

static class MessengerTable<D> where D : Delegate
{
	/// <summary>Adds or removes a handler under a name; Invoke goes over a copy, so a listener may remove itself.</summary>
	public static void Add(Dictionary<string, List<D>> table, string name, D handler)
	{
		List<D> list;
		if (!table.TryGetValue(name, out list)) table[name] = list = new List<D>();
		list.Add(handler);
	}

	public static void Remove(Dictionary<string, List<D>> table, string name, D handler)
	{
		List<D> list;
		if (table.TryGetValue(name, out list)) list.Remove(handler);
	}

	public static D[] Listeners(Dictionary<string, List<D>> table, string name)
	{
		List<D> list;
		return table.TryGetValue(name, out list) ? list.ToArray() : new D[0];
	}
}

public static class Messenger
{
	static readonly Dictionary<string, List<Action>> table = new Dictionary<string, List<Action>>();
	static readonly List<Action> clearers = new List<Action>();

	public static void AddListener(string name, Action handler) { MessengerTable<Action>.Add(table, name, handler); }
	public static void RemoveListener(string name, Action handler) { MessengerTable<Action>.Remove(table, name, handler); }

	/// <summary>Calls every listener of that name; nothing happens when there is none.</summary>
	public static void Invoke(string name)
	{
		foreach (Action a in MessengerTable<Action>.Listeners(table, name)) a();
	}

	internal static void RegisterClear(Action clear) { clearers.Add(clear); }

	/// <summary>Stand-in only: drops every listener, those of every Messenger&lt;T&gt; too.</summary>
	public static void Reset()
	{
		table.Clear();
		foreach (Action c in clearers) c();
	}
}

public static class Messenger<T>
{
	static readonly Dictionary<string, List<Action<T>>> table = new Dictionary<string, List<Action<T>>>();

	static Messenger() { Messenger.RegisterClear(table.Clear); }

	public static void AddListener(string name, Action<T> handler) { MessengerTable<Action<T>>.Add(table, name, handler); }
	public static void RemoveListener(string name, Action<T> handler) { MessengerTable<Action<T>>.Remove(table, name, handler); }

	/// <summary>Calls every listener of that name with the argument; nothing happens when there is none.</summary>
	public static void Invoke(string name, T arg)
	{
		foreach (Action<T> a in MessengerTable<Action<T>>.Listeners(table, name)) a(arg);
	}
}
