/*
 * Wraps PlayerPrefs string storage behind a lazily created, scene-persistent singleton. The Shard
 * getter builds a named GameObject and adds this component when none exists. Awake registers it,
 * and OnDestroy clears the statics so that a later access builds a fresh one.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
    static DataManager _instance = null;
    static GameObject _container;


    void OnDestroy()
    {
        _container = null;
        _instance = null;
    }

    public static DataManager Shard
    {
        get
        {
            if (_instance == null)
            {
                _container = new GameObject();
                _container.name = "DataManagerContainer";
                // AddComponent runs Awake right away, and Awake already stores this component in
                // _instance before this assignment.
                _instance = _container.AddComponent(typeof(DataManager)) as DataManager;
                if (_instance == null)
                {
                    Debug.Log("DataManager null");
                }
            }
            return _instance;
        }
    }


    // 첫 시작 시 등록하지 않았을 경우 최초 등록
    void Awake()
    {
        if (_instance != null)
        {
            // Destroy(this) removes only this component and leaves its GameObject in place.
            Destroy(this);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(this);
    }


    // 데이터 로컬에 저장
    public void Save_Data(string _key, string _value)
    {
        PlayerPrefs.SetString(_key, _value);
    }

    // 로컬에서 데이터 불러옴
    public string Load_Data(string _key)
    {
        string _value = PlayerPrefs.GetString(_key);

        // For a missing key PlayerPrefs.GetString returns an empty string, which is turned into
        // null here so callers can test for absence.
        if (_value.Equals(string.Empty))
        {
            _value = null;
        }

        return _value;
    }


    // 한글 변수를 Playerpref에 이용하기 위해(key)
    public void Save_KoreanData(string _key, string _valud)
    {
        PlayerPrefs.SetString(_key, _valud);
    }

    // 한글 변수를 Playerpref에 이용하기 위해(key)
    public string Load_KoreanData(string _key)
    {
        return PlayerPrefs.GetString(_key);
    }


    // All Delete
    public void Delete_AllData()
    {
        PlayerPrefs.DeleteAll();
    }
}
