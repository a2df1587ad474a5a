/*
 * A lazy singleton that caches four saved integers from PlayerPrefs: level, score, rateUs and
 * levelUnlock. Construction loads them with their defaults. Every setter stores the value, writes
 * all four keys back and saves, so the cache and storage match after each change.
 */
using UnityEngine;

public class Preferences{
    private static Preferences _instance;

    #region variables

    private int _score;
    private int _rateUs;
    private int _level = 1;
    private int _levelUnlock = 1;

    #endregion

    private Preferences() {
        Load();
    }

    public static Preferences Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Preferences();
            }
            return _instance;
        }
    }

    private void Load()
    {
        _level = PlayerPrefs.GetInt("level", 1);
        _score = PlayerPrefs.GetInt("score", 0);
        _rateUs = PlayerPrefs.GetInt("rateUs", 0);
        _levelUnlock = PlayerPrefs.GetInt("levelUnlock", 1);
   }

    private void Save()
    {
        PlayerPrefs.SetInt("level", _level);
        PlayerPrefs.SetInt("score", _score);
        PlayerPrefs.SetInt("rateUs", _rateUs);
        PlayerPrefs.SetInt("levelUnlock", _levelUnlock);
        PlayerPrefs.Save();
    }

    #region properties

    public int Level {
        get{
            // Only Level reloads from PlayerPrefs on each read; the other getters return the
            // cached field.
            Load();
            return _level;
        }
        set{
            _level = value;
            Save();
        }
    }

    public int Score {
        get{
            return _score;
        }
        set{
            _score = value;
            Save();
        }
    }

    public void Reset()
    {
        // DeleteAll clears every PlayerPrefs key, not only these four. Load then restores the
        // defaults 1, 0, 0 and 1.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Load();
    }

    public int RateUs {
        get{
            return _rateUs;
        }
        set{
            _rateUs = value;
            Save();
        }
    }

    public int LevelUnlock
    {
        get
        {
            return _levelUnlock;
        }
        set
        {
            _levelUnlock = value;
            Save();
        }
    }

    #endregion
}
