// Stand-in for the NGUI UI plug-in: EventDelegate, a handler that calls a C# callback or a named method of a MonoBehaviour by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	/// <summary>
	/// Arguments passed to the named method (none by default).
	/// </summary>
	public object[] parameters;

	Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName, params object[] parameters)
	{
		this.target = target;
		this.methodName = methodName;
		this.parameters = parameters;
	}

	/// <summary>
	/// Calls the callback, or the named method on the target. Returns false when there is nothing
	/// to call (no callback, or the target is missing or destroyed).
	/// </summary>
	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) return false;

		object[] args = parameters ?? new object[0];
		MethodInfo method = FindMethod(target.GetType(), methodName, args.Length);
		if (method == null)
		{
			Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName + " taking " + args.Length + " argument(s)");
			return false;
		}
		try
		{
			method.Invoke(target, args.Length == 0 ? null : args);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		return true;
	}

	static MethodInfo FindMethod(Type type, string name, int argCount)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = type; t != null; t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(flags))
			{
				if (m.Name == name && m.GetParameters().Length == argCount) return m;
			}
		}
		return null;
	}

	/// <summary>
	/// Runs every handler of the list in order.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del != null) del.Execute();
		}
	}
}
