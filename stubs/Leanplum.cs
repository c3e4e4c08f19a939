// Stand-in for the Leanplum SDK (remote variables and analytics): no server answers, so every variable
// keeps its default value, Start reports failure, and a tracked event is printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace LeanplumSDK
{
	public class Var<T>
	{
		private T value;

		public T Value { get { return value; } }

		public static Var<U> Define<U>(string name, U defaultValue)
		{
			return new Var<U> { value = defaultValue };
		}
	}

	public static class Leanplum
	{
		public static event Action<bool> Started;

		public static void Start()
		{
			if (Started != null) Started(false);
		}

		public static void Track(string eventName, IDictionary<string, object> values)
		{
			UnityEngine.Debug.Log("[LEANPLUM] " + eventName + " " + string.Join(", ", values.Select(kv => kv.Key + "=" + kv.Value)));
		}
	}
}
