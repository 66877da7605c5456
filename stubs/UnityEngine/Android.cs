// Stand-in for the Unity engine: the Android bridge (AndroidJavaObject/Class, AndroidJNI, AndroidJNIHelper, jvalue) and the
// Java side of the maker's plugins on the phone. `CallStatic<AndroidJavaObject>("instance")` gives the plugin's object; each
// Call is written to the log and answers the type's default value, except the installed-apps check reached through raw JNI,
// which answers from the phone's installed packages (EngineHost.InstalledPackages).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	[StructLayout(LayoutKind.Explicit)]
	public struct jvalue
	{
		[FieldOffset(0)] public IntPtr l;
	}

	public class AndroidJavaObject : IDisposable
	{
		internal readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return default(T);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (methodName == "instance" && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className);
			Call(methodName, args);
			return default(T);
		}

		public IntPtr GetRawObject()
		{
			return AndroidJNI.Handle(this);
		}

		public IntPtr GetRawClass()
		{
			return AndroidJNI.Handle(className);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public static class AndroidJNI
	{
		// JNI references: a handle is 1 + the index of the Java value it refers to.
		static readonly List<object> references = new List<object>();

		internal static IntPtr Handle(object value)
		{
			references.Add(value);
			return new IntPtr(references.Count);
		}

		internal static object Value(IntPtr handle)
		{
			return references[handle.ToInt32() - 1];
		}

		// Frees a local reference: its handle no longer refers to the Java value.
		public static void DeleteLocalRef(IntPtr obj)
		{
			references[obj.ToInt32() - 1] = null;
		}

		// The plugins' only object method reached through raw JNI: checkInstalledApps(String[]) gives a boolean[].
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			AndroidJavaObject plugin = (AndroidJavaObject)Value(obj);
			string method = (string)Value(methodID);
			Debug.Log("[Android] " + plugin.className + "." + method + "(...)");
			if (method != "checkInstalledApps") return IntPtr.Zero;
			return Handle(((string[])Value(args[0].l)).Select(p => EngineHost.InstalledPackages.Contains(p)).ToArray());
		}
	}

	public static class AndroidJNIHelper
	{
		public static IntPtr ConvertToJNIArray(Array array)
		{
			return AndroidJNI.Handle(array);
		}

		public static ArrayType ConvertFromJNIArray<ArrayType>(IntPtr array)
		{
			return (ArrayType)AndroidJNI.Value(array);
		}

		public static IntPtr GetMethodID(IntPtr javaClass, string methodName)
		{
			return AndroidJNI.Handle(methodName);
		}
	}
}
