/*
 * One squad member with four stats, a role type and a list of pending trainings, plus the JSON
 * round trip used by MyTeam's save and load. Upgrade levels 1 to 4 map to training durations,
 * speed-up costs and stat values. ApplyTraining reads a good's upgrade level from the Soomla
 * store, sets the stat named in the good's id, drops the training and saves the whole team.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

public class TeamPlayer
{
    public List<Training> trainings;
    public TeamPlayer() {
        trainings = new List<Training> ();
    }

    public string name
    {
        get;
        set;
    }
    public float stamina
    {
        get;
        set;
    }
    public float speed
    {
        get;
        set;
    }
    public float attack
    {
        get;
        set;
    }
    public float defense
    {
        get;
        set;
    }
    public string type
    {
        get;
        set;
    }

    public JSONObject ToJSON() {
        var jsonObj = new JSONObject (JSONObject.Type.OBJECT);
        jsonObj.AddField ("name", name);
        jsonObj.AddField ("stamina", stamina);
        jsonObj.AddField ("speed", speed);
        jsonObj.AddField ("attack", attack);
        jsonObj.AddField ("defense", defense);
        jsonObj.AddField ("type", type);

        var trainingsJSON = new JSONObject (JSONObject.Type.ARRAY);
        foreach (var training in trainings) {
            trainingsJSON.Add (training.ToJSON ());
        }

        jsonObj.AddField ("trainings", trainingsJSON);

        return jsonObj;
    }

    /// <summary>
    /// playerIndex is not stored on the player; it is only passed on to each training the player
    /// owns.
    /// </summary>
    public static TeamPlayer FromJSON(int playerIndex, JSONObject jsonObject) {
        var player = new TeamPlayer ();
        player.name = jsonObject ["name"].str;
        player.stamina = jsonObject["stamina"].f;
        player.speed = jsonObject["speed"].f;
        player.attack = jsonObject["attack"].f;
        player.defense = jsonObject["defense"].f;
        player.type = jsonObject["type"].str;

        foreach (var training in jsonObject["trainings"].list) {
            player.trainings.Add (Training.FromJSON (playerIndex, training));
        }

        return player;
    }

    /// <summary>
    /// Drops spaces and hyphens and lower-cases the rest: "Mid-Fielder 1" gives "midfielder1".
    /// </summary>
    public string GetSanitizedType(){
        return string.Join(string.Empty, type.Split (new char[]{' ', '-'})).ToLower ();
    }

    /// <summary>
    /// Any level outside 1 to 4 gives 0.
    /// </summary>
    public int getTrainingDuration(int upgradeLevel) {
        int duration = 0;
        switch (upgradeLevel) {
        case 1:
            duration = 60;
            break;
        case 2:
            duration = 3600;
            break;
        case 3:
            duration = 18000;
            break;
        case 4:
            duration = 43200;
            break;
        }

        return duration;
    }

    /// <summary>
    /// Each level multiplies the cost by 5, and any level outside 1 to 4 gives 0.
    /// </summary>
    public int getSpeedUpCost(int upgradeLevel) {
        int cost = 0;
        switch (upgradeLevel) {
        case 1:
            cost = 1;
            break;
        case 2:
            cost = 5;
            break;
        case 3:
            cost = 25;
            break;
        case 4:
            cost = 125;
            break;
        }

        return cost;
    }

    public void ApplyTraining(Training training){
        var goodId = training.goodId;
        var upgradeLevel = StoreInventory.GetGoodUpgradeLevel (goodId);

        // The first of attack, defense, speed or stamina found in the id decides the stat, checked
        // in that order. An id with none of them leaves every stat unchanged but still removes the
        // training and saves.
        if (goodId.Contains ("attack")) {
            // The stat is replaced by the level's value, not raised by it: level 3 gives 0.75
            // whatever the stat was before.
            attack = GetUpgradeForLevel (upgradeLevel);
        } else if (goodId.Contains ("defense")) {
            defense = GetUpgradeForLevel (upgradeLevel);
        } else if (goodId.Contains ("speed")) {
            speed = GetUpgradeForLevel (upgradeLevel);
        } else if (goodId.Contains ("stamina")) {
            stamina = GetUpgradeForLevel (upgradeLevel);
        }

        trainings.Remove (training);
        Singleton<MyTeam>.Instance.SaveTeamData ();
    }

    /// <summary>
    /// Each level adds 0.25, so level 4 gives the maximum of 1. Levels outside 1 to 4 give 0.
    /// </summary>
    public float GetUpgradeForLevel(int currentLevel){
        float upgrade = 0;
        switch (currentLevel) {
        case 1:
            upgrade = 0.25f;
            break;
        case 2:
            upgrade = 0.5f;
            break;
        case 3:
            upgrade = 0.75f;
            break;
        case 4:
            upgrade = 1f;
            break;
        }

        return upgrade;
    }
}
