/*
 * Keeps the player's level progress in PlayerPrefs and switches between the play, pause, win and
 * lose screens. Start restores saved progress, clears the level's star count and enters Play. Win
 * clamps the stars, stores the best star count per level and records the level as completed;
 * progress fields reach disk only when LevelRestart or a menu load calls SavePlayerData before
 * changing scene. ChangeState sets timeScale only for Play and Pause.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    public GameObject screenGame;
    public GameObject screenPause;
    public GameObject screenWin;
    public GameObject screenLose;

    public GameState gameState;

	public PlayerData playerInfo;

	public Sprite[] star;

	public enum GameState {
		Play = 0,
		Pause = 1,
		Win = 2,
		Lose = 3
	}

	[System.Serializable]
	public struct PlayerData {

		public int LevelCurrent;					// Текущий непройденый уровень
		public int LevelEnded;						// Последний пройденный уровень
		public int LevelMax;

        public int Score;                      // Счет
		public int Star;						// Количество очков на уровне


	}

	void Start () {

		// Загрузка данных
		LoadPlayerData ();

		// Инициализация параметров
		playerInfo.Star = 0;

		// Запуск игровой сцены
		ChangeState("Play");
	}

	void Update () {
		switch (gameState) {
		case GameState.Play:

			break;
		}
	}

	// Настройка состояние игры
    public void ChangeState (string state)
    {
        Debug.Log("Switch game state to " + state);

        // Unknown names leave gameState unchanged and only log a warning; Win and Lose keep
        // timeScale as it was.
        switch (state) {
            case "Play":
                gameState = GameState.Play;
                Time.timeScale = 1;
                break;

			case "Pause":
				gameState = GameState.Pause;
				Time.timeScale = 0;
				break;

            case "Win":
                gameState = GameState.Win;
                break;

            case "Lose":
                gameState = GameState.Lose;
                break;

            default:
                Debug.LogWarning("STATE NOT FOUND!");
                break;
        }
    }
		
	/// Перезагрузка текущего уровня
	public void LevelRestart ()
	{
		SavePlayerData ();
		// timeScale persists across scene loads, so it is reset to 1 in case the game was paused.
		Time.timeScale = 1;
        Application.LoadLevel("game");   
	}

	/// Загрузка меню
	public void LoadMenu ()
	{
		// Сохранение при выходе в меню
		PlayerPrefs.SetInt("param_level", 0);
		// param_level 0 is the only difference from LoadMenulLevel, which writes 1; the Save
		// inside SavePlayerData flushes it too.
		SavePlayerData ();

		Time.timeScale = 1;
        Application.LoadLevel("menu");   
	}

	/// Загрузка меню
	public void LoadMenulLevel ()
	{
		// Сохранение при выходе в меню
		PlayerPrefs.SetInt("param_level", 1);
		SavePlayerData ();

		Time.timeScale = 1;
        Application.LoadLevel("menu");   
	}

	/// Вызывает окно проигрыша
	public void Lose ()
	{
		Debug.Log ("Lose");

		screenGame.SetActive(false);
		screenLose.SetActive(true);
	}

	/// Вызов окна победы
	public void Win ()
	{
		Debug.Log ("Win " + playerInfo.Star.ToString () + " stars");

		screenGame.SetActive(false);
		screenWin.SetActive(true);

		// Корректировка значения
		playerInfo.Star = Mathf.Clamp (playerInfo.Star, 0, 3);

		// Сохранение звезд уровня
		SetLevelStar (playerInfo.Star);

		// Отслеживание прогресса
		if (playerInfo.LevelCurrent > playerInfo.LevelEnded) {
			// LevelEnded only rises, so finishing an older level leaves it; the change stays in
			// memory until the next SavePlayerData.
			playerInfo.LevelEnded = playerInfo.LevelCurrent;
		}

		// star is indexed by the clamped count, so it needs at least four sprites, for 0 to 3.
		screenWin.transform.Find ("Image").GetComponent<Image> ().sprite = star[playerInfo.Star];
	}

    /// Загрузка основных параметров пользователя
    void LoadPlayerData ()
    {
		// Missing keys leave the struct's default of 0.
		if (PlayerPrefs.HasKey ("LevelCurrent")) {
			playerInfo.LevelCurrent = PlayerPrefs.GetInt ("LevelCurrent");
		}

		if (PlayerPrefs.HasKey ("LevelEnded")) {
			playerInfo.LevelEnded = PlayerPrefs.GetInt ("LevelEnded");
		}

		if (PlayerPrefs.HasKey ("Score")) {
			playerInfo.Score = PlayerPrefs.GetInt ("Score");
		}
    }

    /// Сохранение основных параметров пользователя
    void SavePlayerData ()
    {
		PlayerPrefs.SetInt ("LevelCurrent", playerInfo.LevelCurrent);
		PlayerPrefs.SetInt ("LevelEnded", playerInfo.LevelEnded);
		PlayerPrefs.SetInt ("Score", playerInfo.Score);

        // Writes to disk now rather than waiting for application exit.
        PlayerPrefs.Save();
    }

	/// Загрузка количества очков на уровне
	int GetLevelStar ()
	{
		int stars = 0;

		// The per-level key is "lvl" plus the index, e.g. "lvl3" for level 3; a level with no key
		// reads as 0 stars.
		string key = "lvl" + playerInfo.LevelCurrent.ToString();

		// Проверяем сохранен ли уровень
		if (PlayerPrefs.HasKey (key)) {
			stars = PlayerPrefs.GetInt (key);
		}

		return stars;
	}

	/// Сохранение количества очков на уровне
	void SetLevelStar (int stars)
	{
		int oldStars = 0;

		string key = "lvl" + playerInfo.LevelCurrent.ToString();

		// Проверяем сохранен ли ранее уровень
		if (PlayerPrefs.HasKey (key)) {
			oldStars = PlayerPrefs.GetInt (key);

			// Only a better result overwrites: stored 2 with new 3 saves 3, while new 1 keeps 2.
			if (oldStars < stars) {
				PlayerPrefs.SetInt (key, stars);

				Debug.Log ("saved stars: ");
				Debug.Log (stars);
			}
		} else {
			PlayerPrefs.SetInt (key, stars);

			Debug.Log ("saved stars: ");
			Debug.Log (stars);
		}
	}

    
}
