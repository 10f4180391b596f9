// Stand-in for NGUI's EventDelegate (NGUI is not available here): a target and the name of a method without parameters, called by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

public class EventDelegate
{
	const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	UnityEngine.MonoBehaviour target;
	string methodName;

	public EventDelegate(UnityEngine.MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if(list == null)
			return;
		for(int i = 0; i < list.Count; ++i)
			list[i].Execute();
	}

	// Calls the method on the target; a destroyed target does nothing.
	public void Execute()
	{
		if(target == null)
			return;

		for(Type type = target.GetType(); type != null; type = type.BaseType)
		{
			MethodInfo method = type.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
			if(method == null)
				continue;

			try
			{
				method.Invoke(target, null);
			}
			catch(TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return;
		}
		UnityEngine.Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName + "()");
	}
}
