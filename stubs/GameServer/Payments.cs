// Plain stand-in for Paga (the payment wallet) and the game's server's payments: Paga's OAuth token
// exchange (served here at Paga's own path, where the engine's WWW sends Paga's host), the player's
// Paga link, payments, the one-time token that opens Paga's page to fund the account, and the
// wallet. No payment is taken: a payment answers unpaid (insufficient balance) unless a test sets
// PaymentsAnswerPaid on its own server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	/// <summary>Paga's code for a payment refused for want of balance.</summary>
	const int InsufficientBalance = 37006;
	/// <summary>What a referral code on a paid payment gives each of the two players.</summary>
	const int ReferralTickets = 2;

	/// <summary>Only a test sets it, on the server it started: payments answer paid.</summary>
	public bool PaymentsAnswerPaid;

	/// <summary>The tokens Paga gave, and each player's linked token.</summary>
	readonly HashSet<string> pagaTokens = new HashSet<string>();
	readonly Dictionary<User, string> pagaLinks = new Dictionary<User, string>();

	void AddPaymentRoutes()
	{
		routes["GET paga-webservices/oauth2/token"] = PagaToken;
		routes["POST paga/link"] = LinkPaga;
		routes["POST paga/pay"] = Pay;
		routes["GET paga/one-time-token"] = OneTimeToken;
		routes["GET wallet"] = GetWallet;
	}

	/// <summary>Paga's OAuth exchange: a token for the code its sign-in page gave; no code is a bad request.</summary>
	JsonObject PagaToken(Request request)
	{
		if (request.Query["grant_type"] != "authorization_code" || string.IsNullOrEmpty(request.Query["code"]))
			throw new ArgumentException("an authorization code is needed");
		string token = "paga-" + Guid.NewGuid().ToString("N");
		pagaTokens.Add(token);
		return new JsonObject { ["access_token"] = token, ["token_type"] = "bearer" };
	}

	JsonObject LinkPaga(Request request)
	{
		if (request.User == null) return Failed("Please sign in with Facebook to link your Paga account");
		string token = (string)request.Body["accessToken"];
		if (token == null || !pagaTokens.Contains(token)) return Failed("Paga did not recognise this sign-in, please try again");
		pagaLinks[request.User] = token;
		return Success();
	}

	/// <summary>Answers unpaid (37006) unless PaymentsAnswerPaid; paid credits go to the wallet, and another player's referral code gives both bonus tickets.</summary>
	JsonObject Pay(Request request)
	{
		var user = request.User;
		if (user == null) return Failed("Please sign in with Facebook to make a payment");
		if (!pagaLinks.ContainsKey(user))
		{
			var unlinked = Failed("This app is not authorized to use your Paga account");
			unlinked["code"] = 401;
			return unlinked;
		}
		if (!PaymentsAnswerPaid)
		{
			var refused = Failed("Insufficient balance");
			refused["code"] = InsufficientBalance;
			return refused;
		}
		string productCode = (string)request.Body["productCode"];
		var reply = Success();
		reply["productId"] = productCode;
		reply["amount"] = (int)request.Body["amount"];
		if (productCode.Contains("credit"))
		{
			user.Credits += int.Parse(productCode.Substring(productCode.LastIndexOf('_') + 1));
			reply["message"] = "Your wallet now holds " + user.Credits + " credits";
		}
		string refCode = (string)request.Body["refCode"];
		var referrer = users.Values.FirstOrDefault(u => u.RefCode == refCode && u != user);
		if (referrer != null)
		{
			referrer.Tickets += ReferralTickets;
			user.Tickets += ReferralTickets;
		}
		return reply;
	}

	JsonObject OneTimeToken(Request request)
	{
		if (request.User == null || !pagaLinks.ContainsKey(request.User)) return Failed("No Paga account is linked");
		var reply = Success();
		reply["oneTimeToken"] = "ott-" + Guid.NewGuid().ToString("N").Substring(0, 12);
		return reply;
	}

	JsonObject GetWallet(Request request)
	{
		if (request.User == null) return Failed("Please sign in with Facebook");
		var reply = Success();
		reply["wallet"] = Wallet(request.User);
		return reply;
	}
}
