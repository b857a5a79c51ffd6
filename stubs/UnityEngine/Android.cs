// Stand-in for Unity's Android bridge (not its code). No Java runs here: each call is written out
// with its arguments, and a returned object stands for the call's result; an object's own setters
// (set..., put...) return the object itself, as an intent's do.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string javaName;

		internal AndroidJavaObject(string javaName, bool quiet)
		{
			this.javaName = javaName;
		}

		public AndroidJavaObject(string className, params object[] args) : this(className, true)
		{
			Log("new " + className, args);
		}

		static void Log(string call, object[] args)
		{
			Console.WriteLine("[android] " + call + "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : a.ToString())) + ")");
		}

		public override string ToString()
		{
			return javaName;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Log(javaName + "." + methodName, args);
			if (methodName.StartsWith("set") || methodName.StartsWith("put"))
				return (T)(object)this;
			return (T)(object)new AndroidJavaObject(javaName + "." + methodName + "()", true);
		}

		public void Call(string methodName, params object[] args)
		{
			Log(javaName + "." + methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Log(javaName + "." + methodName, args);
			return (T)(object)new AndroidJavaObject(javaName + "." + methodName + "()", true);
		}

		/// <summary>
		/// A string field reads as the class and field name; any other field as an object standing for it.
		/// </summary>
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(string))
				return (T)(object)(javaName + "." + fieldName);
			return (T)(object)new AndroidJavaObject(javaName + "." + fieldName, true);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true)
		{
		}
	}
}
