/*
 * Keeps one GameServices object alive across scene loads and connects it to Google Play. A
 * successful connection submits the stored score and sets IsConnect. The leaderboard and
 * achievement screens open only once IsConnect is set; until then they show a login toast.
 * Achievements unlock from a saved completion count.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameServices : MonoBehaviour
{
    /// <summary>
    /// Holds the first instance to run Awake; any later copy destroys itself.
    /// </summary>
    public static GameServices gameServices = null;
    /// <summary>
    /// Set only on a successful connection result and never cleared here.
    /// </summary>
    public static bool IsConnect;

    void Awake()
    {
        if (gameServices == null)
        {
            DontDestroyOnLoad(gameObject);
            gameServices = this;
        }
        else if (gameServices != this)
        {
            Destroy(gameObject);
        }

        // Only the surviving instance listens; a copy's connect call still reaches it, so each
        // result submits the score once.
        if (gameServices == this)
        {
            GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        }
        SA_Singleton<GooglePlayConnection>.Instance.Connect();
    }

    void Start()
    {
        // Looks the component up by object name, so the persistent object must be named
        // "GameServices". This submits the score at startup, whatever the connection result.
        GameObject.Find("GameServices").GetComponent<GameServices>().SubmitScore();
    }

    void Update()
    {

    }

    public void CheckAchievement()
    {
        // The thresholds are cumulative and all are checked on each call. For example, a count of
        // 50 unlocks the 5, 20 and 45 achievements.
        if (ObscuredPrefs.GetInt("SemuaCompleted") >= 5)
        {
            SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("ACHIEVEMENT_ID_1");
        }
        if (ObscuredPrefs.GetInt("SemuaCompleted") >= 20)
        {
            SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("ACHIEVEMENT_ID_2");
        }
        if (ObscuredPrefs.GetInt("SemuaCompleted") >= 45)
        {
            SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("ACHIEVEMENT_ID_3");
        }
        if (ObscuredPrefs.GetInt("SemuaCompleted") >= 80)
        {
            SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("ACHIEVEMENT_ID_4");
        }
        if (ObscuredPrefs.GetInt("SemuaCompleted") >= 120)
        {
            SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("ACHIEVEMENT_ID_5");
        }
        if (ObscuredPrefs.GetInt("SemuaCompleted") >= 200)
        {
            SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("ACHIEVEMENT_ID_6");
        }
    }

    void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        if (result.IsSuccess)
        {
            Debug.Log("Connected!");
            SubmitScore();
            IsConnect = true;
            
        }
        else
        {

            SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("Login Failed", 3);
            Debug.Log("Cnnection failed with code: " + result.code.ToString());
        }
    }

    public void ShowLeaderboard()
    {
        if (IsConnect == true)
        {
            SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById("LEADERBOARD_ID");
        }
        else
        {
            SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("You must Login", 3);
        }
    }

    public void SubmitScore()
    {
        // Sends the saved "Score" pref. This runs at startup and again after each successful
        // connection.
        SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("LEADERBOARD_ID", ObscuredPrefs.GetInt("Score"));
    }

    public void ShowAchievement()
    {
        if (IsConnect == true)
        {
            SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
        }
        else
        {
            SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("You must Login", 3);
        }
    }
}
