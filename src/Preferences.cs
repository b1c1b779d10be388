/*
 * Keeps the player's saved settings and progress in a lazily created singleton that mirrors
 * PlayerPrefs integer keys. The constructor loads every key once. Each setter then updates its
 * field, rewrites all keys and flushes them with PlayerPrefs.Save, so the getters never read
 * PlayerPrefs directly.
 */
using UnityEngine;
using UnityEngine.UI;
public class Preferences 
{
    private static Preferences _instance;
    private int _coins;
    private int _ads;
    private int _isRate;
    /// <summary>
    /// Load overwrites these initializers, and its own fallback defaults (level 1, rateUs 1,
    /// everything else 0) apply when a key is absent.
    /// </summary>
    private int _level =1 ;
    private int _rateUs =1;
    private int _vehicle_1;
    private int _vehicle_2;
    private int _vehicle_3;
    private int _vehicle_4;
    private int _vehicle_5;

    private Preferences() 
    {
        Load();
    }

    public static Preferences Instance
    {
        get 
        {
            // The instance is created on first access; nothing else calls the private constructor.
            if(_instance ==null)
            {
                _instance = new Preferences();
            }

            return _instance;
        }
    }

    void Load()
    {

        // Some keys differ from field names (RemoveAds is stored under "ads"), so the key strings
        // here and in Save must stay paired.
        _isRate =  PlayerPrefs.GetInt("israte", 0);
    
        _level =  PlayerPrefs.GetInt("level", 1);

        _coins =  PlayerPrefs.GetInt("coins", 0);

        _rateUs =  PlayerPrefs.GetInt("rateUs", 1);

        _ads =  PlayerPrefs.GetInt("ads", 0);

        _vehicle_1 =  PlayerPrefs.GetInt("Vehicle_1", 0);

        _vehicle_2 =  PlayerPrefs.GetInt("Vehicle_2", 0);

        _vehicle_3 =  PlayerPrefs.GetInt("Vehicle_3", 0);

         _vehicle_4 =  PlayerPrefs.GetInt("Vehicle_4", 0);

          _vehicle_5 =  PlayerPrefs.GetInt("Vehicle_5", 0);
    }

    void Save()
    {
        // Any setter writes all ten fields. The final PlayerPrefs.Save flushes them to disk
        // instead of leaving them until the application exits.
        PlayerPrefs.SetInt("israte",_isRate);

        PlayerPrefs.SetInt("level",_level);

        PlayerPrefs.SetInt("coins",_coins);

        PlayerPrefs.SetInt("rateUs", _rateUs);

        PlayerPrefs.SetInt("ads" , _ads);

        PlayerPrefs.SetInt("Vehicle_1" ,_vehicle_1);

         PlayerPrefs.SetInt("Vehicle_2" ,_vehicle_2);

          PlayerPrefs.SetInt("Vehicle_3" ,_vehicle_3);

           PlayerPrefs.SetInt("Vehicle_4" ,_vehicle_4);

            PlayerPrefs.SetInt("Vehicle_5" ,_vehicle_5);

        PlayerPrefs.Save();
    }

    public void Reset()
    {
        // DeleteAll clears every PlayerPrefs key in the app, not only the ones listed here; the
        // reload then returns each field to its default.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Load();
    }

    #region GETTERS SETTERS

    public int Level
    {
        get{return _level;}
        set
        {
            // Assigning the same value still triggers a full Save.
            _level = value;
            Save();
        }
    }

    public int Coins
    {
        get{return _coins;}
        set
        {
            _coins = value;
            Save();
        }
    }

    public int Vehicle_1
    {
        get{return _vehicle_1;}
        set
        {
            _vehicle_1 = value;
            Save();
        }
    }

    public int Vehicle_2
    {
        get{return _vehicle_2;}
        set
        {
            _vehicle_2 = value;
            Save();
        }
    }

    public int Vehicle_3
    {
        get{return _vehicle_3;}
        set
        {
            _vehicle_3 = value;
            Save();
        }
    }

    public int Vehicle_4
    {
        get{return _vehicle_4;}
        set
        {
            _vehicle_4 = value;
            Save();
        }
    }

    public int Vehicle_5
    {
        get{return _vehicle_5;}
        set
        {
            _vehicle_5 = value;
            Save();
        }
    }

    public int RateUs
    {
        get{return _rateUs;}
        set
        {
            _rateUs = value;
            Save();
        }
    }

    public int isRate
    {
        get{return _isRate;}
        set
        {
            _isRate = value;
            Save();
        }
    }

    public int RemoveAds
    {
        get{return _ads;}
        set
        {
            _ads = value;
            Save();
        }
    }
#endregion
}
