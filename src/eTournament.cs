/*
 * Holds a tournament's description, schedule and entry prices, and converts them to and from
 * JSONObject form. EntryFee carries the three prices and is nested under "entryFee" by
 * eTournament's own ToJSON and FromJSON, which use matching field names. The optional fields end
 * and opponentCount are written only when set and read only when present, so a default value
 * survives a round trip.
 */
using System;
using System.Globalization;

/// <summary>
/// Prices in three forms, which the panel shows as a ticket one-time pass (tickets), a credit
/// one-time pass (credits) and an all-day pass (season).
/// </summary>
public class EntryFee
{
    private EntryFee() { }
    public EntryFee(int _tickets, int _credits, int _season)
    {
        tickets = _tickets;
        credits = _credits;
        season = _season;
    }

    public int tickets { get; set; }
    public int credits { get; set; }
    public int season { get; set; }

    public JSONObject ToJSON()
    {
        JSONObject jsonObject = new JSONObject(JSONObject.Type.OBJECT);

        jsonObject.AddField("tickets", tickets);
        jsonObject.AddField("credits", credits);
        jsonObject.AddField("season", season);

        return jsonObject;
    }

    /// <summary>
    /// JSON numbers come back as floats, so each cast truncates: a stored 2.9 becomes 2. All three
    /// fields are read without HasField checks.
    /// </summary>
    public static EntryFee FromJSON(JSONObject jsonObject)
    {
        EntryFee entryFee = new EntryFee();

        entryFee.tickets = (int)jsonObject["tickets"].f;
        entryFee.credits = (int)jsonObject["credits"].f;
        entryFee.season = (int)jsonObject["season"].f;

        return entryFee;
    }
}

public class eTournament
{
    private eTournament() { }
    public eTournament(string id, string name, string picture, DateTime start, DateTime end, bool open, int entryLevel, EntryFee entryFee, int prize_currency)
    {
    }

    public string id { get; set; }
    public string name { get; set; }

    public string minAppVersion { get; set; }

    public string description { get; set; }
    public string picture { get; set; }

    public DateTime start { get; set; }
    public DateTime end { get; set; }

    /// <summary>
    /// The panel adds these as hours to the start and end of the tournament window; values of 0 or
    /// less leave the window unchanged.
    /// </summary>
    public int startTime { get; set; }
    public int endTime { get; set; }

    public string type { get; set; }
    public int entryLevel { get; set; }

    /// <summary>
    /// Caps how many teams an entry faces; 0 means not set and keeps it out of the JSON.
    /// </summary>
    public int opponentCount { get; set; }

    public EntryFee entryFee { get; set; }

    public string prize_currency { get; set; }

    public int prize { get; set; }

    public JSONObject ToJSON()
    {
        JSONObject jsonObject = new JSONObject(JSONObject.Type.OBJECT);

        jsonObject.AddField("_id", id);
        jsonObject.AddField("name", name);
        jsonObject.AddField("description", description);
        jsonObject.AddField("minAppVersion", minAppVersion);
        jsonObject.AddField("picture", picture);
        jsonObject.AddField("entryLevel", entryLevel);
        // entryFee must be set here, because its own ToJSON is called.
        jsonObject.AddField("entryFee", entryFee.ToJSON());
        jsonObject.AddField("prize_currency", prize_currency);
        jsonObject.AddField("prize", prize);
        jsonObject.AddField("type", type);
        // Dates are written in the sortable form, which FromJSON reads whatever the device culture.
        jsonObject.AddField("start", start.ToString("s"));
        jsonObject.AddField("startTime", startTime);
        jsonObject.AddField("endTime", endTime);
        // An end left at the DateTime default is omitted, and FromJSON then leaves end at that
        // default.
        if (end != default(DateTime))
        {
            jsonObject.AddField("end", end.ToString("s"));
        }
        if (opponentCount > 0)
        {
            jsonObject.AddField("opponentCount", opponentCount);
        }

        return jsonObject;
    }

    public static eTournament FromJSON(JSONObject jsonObject)
    {
        eTournament eTournament = new eTournament();

        eTournament.id = jsonObject["_id"].str;
        eTournament.name = jsonObject["name"].str;
        eTournament.description = jsonObject["description"].str;
        eTournament.minAppVersion = jsonObject["minAppVersion"].str;
        eTournament.picture = jsonObject["picture"].str;
        // Every field except end and opponentCount is read unconditionally, and numeric fields are
        // truncated from floats.
        eTournament.entryLevel = (int)jsonObject["entryLevel"].f;
        eTournament.entryFee = EntryFee.FromJSON(jsonObject["entryFee"]);
        eTournament.prize_currency = jsonObject["prize_currency"].str;
        eTournament.prize = (int) jsonObject["prize"].f;
        eTournament.type = jsonObject["type"].str;
        eTournament.startTime = (int) jsonObject["startTime"].f;
        eTournament.endTime = (int) jsonObject["endTime"].f;

        DateTime start = new DateTime();
        // If the text does not parse, TryParse sets start to DateTime.MinValue instead of
        // throwing.
        DateTime.TryParse(jsonObject["start"].str, CultureInfo.InvariantCulture, DateTimeStyles.None, out start);
        eTournament.start = start;

        if (jsonObject.HasField("end"))
        {
            DateTime end = new DateTime();
            DateTime.TryParse(jsonObject["end"].str, CultureInfo.InvariantCulture, DateTimeStyles.None, out end);
            eTournament.end = end;
        }

        if (jsonObject.HasField("opponentCount"))
        {
            eTournament.opponentCount = (int)jsonObject["opponentCount"].f;
        }

        return eTournament;
    }
}
