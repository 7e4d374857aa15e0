/*
 * Holds the music, sound-effect, notification and difficulty settings as one JSON string under the
 * "Settings" PlayerPrefs key. Creating an instance loads them at once, and changes are kept only
 * after SaveSettings is called.
 */
using UnityEngine;

public class Settings {
    public Settings() {
        LoadSettings();
    }

    public bool musicOn {
        get;
        set;
    }
    
    public bool sfxOn {
        get;
        set;
    }
    
    public bool notificationsOn {
        get;
        set;
    }
    
    public int difficulty {
        get;
        set;
    }
    
    public void SaveSettings() {
        var jsonObj = new JSONObject (JSONObject.Type.OBJECT);

        jsonObj.AddField ("musicOn", musicOn);
        jsonObj.AddField ("sfxOn", sfxOn);
        jsonObj.AddField ("notificationsOn", notificationsOn);
        jsonObj.AddField ("difficulty", difficulty);
        PlayerPrefs.SetString ("Settings", jsonObj.print (false));
    }
    
    public void LoadSettings() {
        var data = new JSONObject (PlayerPrefs.GetString ("Settings"), false);
        // The settings count as saved only when a musicOn field exists. Otherwise all three
        // switches default to on and difficulty defaults to 2.
        if (data.HasField ("musicOn")) {
            musicOn = data ["musicOn"].b;
            sfxOn = data ["sfxOn"].b;
            notificationsOn = data ["notificationsOn"].b;
            difficulty = (int) data["difficulty"].n;
        }
        else {
            musicOn = true;
            sfxOn = true;
            notificationsOn = true;
            difficulty = 2;
        }
        
    }
}
