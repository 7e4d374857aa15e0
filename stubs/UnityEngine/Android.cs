// Plain stand-in for the engine's Java bridge on the phone (AndroidJavaObject, AndroidJavaClass): calls do nothing but print what a person would see, and moveTaskToBack pauses the app as the phone does.
// Huawei billing behind the activity's purchaseItem takes no payment: it answers unpaid, as the phone does, to the GameManager object's HuaweiPurchaseComplete.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	/// <summary>Results are dummies: a new object for objects, the name asked for strings, 0 for numbers, true for bools.
	/// A share sheet (startActivity of a chooser), a toast's show and moveTaskToBack print to standard output; moveTaskToBack also sends OnApplicationPause.</summary>
	public class AndroidJavaObject
	{
		readonly Dictionary<string, object> extras = new Dictionary<string, object>();
		AndroidJavaObject chosen;
		string text;

		public AndroidJavaObject(string className, params object[] args)
		{
			if (className == "java.lang.String" && args.Length > 0) text = args[0] as string;
		}

		public void Call(string methodName, params object[] args)
		{
			switch (methodName)
			{
				case "putExtra": if (args.Length > 1) extras[Convert.ToString(args[0])] = args[1]; break;
				case "runOnUiThread": (args[0] as AndroidJavaRunnable)?.Invoke(); break;
				case "show": if (text != null) Console.WriteLine("[phone] toast: " + text); break;
				case "moveTaskToBack":
					// The phone pauses the app; the person opens it again before its next frame.
					Console.WriteLine("[phone] the game goes to the background");
					Engine.ApplicationPause(true);
					Engine.beforeFrame.Add(() => Engine.ApplicationPause(false));
					break;
				case "purchaseItem": PurchaseUnpaid(Convert.ToString(args[0])); break;
				case "startActivity":
					var intent = args[0] as AndroidJavaObject;
					if (intent == null) break;
					var shared = intent.chosen ?? intent;
					if (shared.extras.TryGetValue("EXTRA_TEXT", out var t)) Console.WriteLine("[phone] share sheet \"" + intent.text + "\": " + t);
					break;
			}
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return Result<T>(methodName);
		}

		public void CallStatic(string methodName, params object[] args) { }

		public T CallStatic<T>(string methodName, params object[] args)
		{
			var result = Result<T>(methodName);
			if (result is AndroidJavaObject o)
			{
				if (methodName == "createChooser" && args.Length > 1) { o.chosen = args[0] as AndroidJavaObject; o.text = Text(args[1]); }
				else if (methodName == "makeText" && args.Length > 1) o.text = Text(args[1]);
			}
			return result;
		}

		public T GetStatic<T>(string fieldName) { return Result<T>(fieldName); }

		/// <summary>Huawei billing: nothing is paid; on the next frame the answer comes back with a status other than "0".</summary>
		static void PurchaseUnpaid(string skuJson)
		{
			string productId = new JSONObject(skuJson)["productId"].str;
			Console.WriteLine("[phone] Huawei billing: " + productId + " was not paid");
			var answer = new JSONObject(JSONObject.Type.OBJECT);
			answer.AddField("status", "1");
			answer.AddField("productId", productId);
			Engine.beforeFrame.Add(() => GameObject.Find("GameManager")?.SendMessage("HuaweiPurchaseComplete", answer.print(false)));
		}

		static string Text(object value) { return value is AndroidJavaObject o ? o.text : Convert.ToString(value); }

		static T Result<T>(string name)
		{
			var type = typeof(T);
			if (type == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
			if (type == typeof(string)) return (T)(object)name;
			if (type == typeof(bool)) return (T)(object)true;
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
