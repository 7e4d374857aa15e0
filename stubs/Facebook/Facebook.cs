// Plain stand-in for the Facebook SDK's sign-in and app events: it signs in a local user (FB_USER_ID, FB_USER_NAME) and sends nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public class AccessToken
	{
		public AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
		{
			TokenString = tokenString;
			UserId = userId;
			Permissions = permissions.ToArray();
		}

		public string TokenString { get; private set; }
		public string UserId { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }

		/// <summary>The signed-in user's token; null until a sign-in has called back.</summary>
		public static AccessToken CurrentAccessToken { get; internal set; }
	}

	/// <summary>ResultDictionary holds user_id, access_token, granted_permissions and name (the local user's).</summary>
	class LoginResult : ILoginResult
	{
		public AccessToken AccessToken { get; internal set; }
		public string Error { get { return null; } }
		public IDictionary<string, object> ResultDictionary { get; internal set; }
	}

	public static class FB
	{
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		static string Env(string name, string otherwise)
		{
			var v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? otherwise : v;
		}

		/// <summary>Signs the local user in with the permissions asked for, and calls back on the next frame, as after the sign-in screen.</summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			var granted = permissions == null ? new string[0] : permissions.ToArray();
			Engine.beforeFrame.Add(() =>
			{
				string id = Env("FB_USER_ID", "local-user"), name = Env("FB_USER_NAME", "Local Player");
				var token = new AccessToken("local-token-" + id, id, granted);
				AccessToken.CurrentAccessToken = token;
				var result = new LoginResult
				{
					AccessToken = token,
					ResultDictionary = new Dictionary<string, object>
					{
						{ "user_id", id }, { "access_token", token.TokenString }, { "granted_permissions", string.Join(",", granted) }, { "name", name },
					},
				};
				try { callback?.Invoke(result); }
				catch (Exception e) { Debug.LogException(e); }
			});
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) { }
		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null) { }
	}

	public static class AppEventName
	{
		public const string CompletedRegistration = "fb_mobile_complete_registration";
		public const string ViewedContent = "fb_mobile_content_view";
	}

	public static class AppEventParameterName
	{
		public const string ContentType = "fb_content_type";
		public const string RegistrationMethod = "fb_registration_method";
	}
}
