// Stand-in for Unity's Assertions.Assert and AssertionException (UnityEngine.dll): checks that throw when they fail.
using System;
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
	public class AssertionException : Exception
	{
		public AssertionException(string message, string userMessage) : base(userMessage != null ? message + "\n" + userMessage : message) { }
	}

	public static class Assert
	{
		public static void IsTrue(bool condition) { IsTrue(condition, null); }
		public static void IsTrue(bool condition, string message)
		{
			if (!condition) throw new AssertionException("Value was False", message);
		}

		public static void IsNotNull(object value) { IsNotNull(value, null); }
		public static void IsNotNull(object value, string message)
		{
			if (value == null || (value is Object o && o == null)) throw new AssertionException("Value was Null", message);
		}

		public static void AreEqual<T>(T expected, T actual) { AreEqual(expected, actual, null); }
		public static void AreEqual<T>(T expected, T actual, string message)
		{
			if (!EqualityComparer<T>.Default.Equals(actual, expected))
				throw new AssertionException("Values are not equal.\nExpected: " + expected + " == " + actual, message);
		}
	}
}
