using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Core.InternalControllers;
using Assets.Scripts.WizzardSwipeEngine;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

[RequireComponent(typeof(AudioSource))]
public class GameManager : MonoBehaviour
{
	
	/// <summary>
	/// Singleton экземпляр этой игрушки
	/// </summary>
	public static GameManager singleton;
	/// <summary>
	/// Ссылки на объекты квестов в окне остановки
	/// </summary>
	[Header("Visible quests objects")]
	public List<Quest> QuestsInPauseMenu;
	/// <summary>
	/// Ссылки на объекты квестов в окне проигрыша
	/// </summary>
	public List<Quest> QuestsInLoseMenu;
	/// <summary>
	/// Текущий баланс
	/// </summary>
	private int _currentMoney = 0;
	/// <summary>
	/// Заходить ли повторно вызывать рекламу за ману
	/// </summary>
	private bool ShowAds;
	/// <summary>
	/// Контроллер панели окончания уровня
	/// </summary>
	private WinPanelController winPanelController;
	
	/// <summary>
	/// Ссылка на отображающий жизни объект в сцене
	/// </summary>
	[Header("Health, mana and money visible text view", order = 2)]
	public Text TextViewHealth;
	/// <summary>
	/// Ссылка на отображающий деньги объект в сцене
	/// </summary>
	public Text TextViewMoney;
	/// <summary>
	/// Ссылка на отображающий ману объект в сцене
	/// </summary>
	public Text TextViewMana;
	/// <summary>
	/// Ссылка на объект окна сообщений
	/// </summary>
	public GameObject MessagePanel;
	/// <summary>
	/// Ссылка на объект окна вызова покупки магии
	/// </summary>
	public GameObject ManaPanel;
	/// <summary>
	/// Ссылка на объект сообщения
	/// </summary>
	public Text TextMessage;
	
	/// <summary>
	/// Ссылка на объект панели проигрыша уровня
	/// </summary>
	[Header("Panels for lose and win", order = 3)]
	public GameObject LosePanel;
	/// <summary>
	/// Ссылка на объект панели выигрыша уровня
	/// </summary>
	public GameObject WinPanel;
	/// <summary>
	/// Была ли заморожена группа врагов
	/// </summary>
	public bool AchivmentFreezeEnemyOnStack = false;
	/// <summary>
	/// Был ли нанесён массовый урон группе врагов
	/// </summary>
	public bool AchivmentDamageEnemyOnStack = false;
	/// <summary>
	/// Был ли нанесён массовый урон ядом группе врагов
	/// </summary>
	public bool AchivmentPoisonEnemyOnStack = false;
	/// <summary>
	/// Возможные игровые состояния
	/// </summary>
	[Header("Game state")]
	public State state;
	/// <summary>
	/// Текущий иденитификатор уровня
	/// </summary>
	private int _levelCurrent = 1;
	
	
	
	[Header("Basic level settings")]
	[Space(10)]
	
	/// <summary>
	/// Начальное количество жизней на уровне(100)
	/// </summary>
	private int _maxHealth = 100;
	/// <summary>
	/// Текущие количество жизней на уровне
	/// </summary>
	private int _currentHealth = 100;
	/// <summary>
	/// Время для прохождения(секунды)
	/// </summary>
	public float TimeForWin = 60;
	/// <summary>
	/// Количество монет для гарантированного завершения уровня
	/// </summary>
	public int MoneyForWin = 500;
	
	
	[Space(10, order = 4)]
	[Header("Achivments", order = 5)]
	/// <summary>
	/// Флаг для получения достижения: не промахнуться ни разу в магией
	/// </summary>
	public bool AchivmentNoMissSpells = true;
	/// <summary>
	/// Флаг для получения достижения: не получить ни одного урона на уровне
	/// </summary>
	public bool AchivmentNoDamageOnLevel = true;
	/// <summary>
	/// Флаг для получения достижения: потерять не более 50 жизней
	/// </summary>
	public bool AchivmentNoLose50Hp = true;
	/// <summary>
	/// флаг для получения достижения: не использовать заморозку
	/// </summary>
	public bool NoUseFreeze = true;
	/// <summary>
	/// флаг для получения достижения: не использовать огненый шар
	/// </summary>
	public bool NoUseFireball = true;
	/// <summary>
	/// флаг для получения достижения: не использовать освещение
	/// </summary>
	public bool NoUseLight = true;
	/// <summary>
	/// флаг для получения достижения: не использовать ядовитый огонь
	/// </summary>
	public bool NoUsePoison = true;
	
	/// <summary>
	/// Инициализация синглтона
	/// </summary>
	public void Awake()
	{
		// The first instance to wake becomes the singleton. It is never cleared here, so it stays
		// set after its scene unloads unless other code clears it.
		if (singleton == null)
		{
			singleton = this;
		}
		else if (!singleton.Equals(this))
		{
			// This destroys only this component, not its GameObject, so other components on a
			// duplicate object stay alive.
			Destroy(this);
		}
	}

	/// <summary>
	/// Получить текущий номер уровня
	/// </summary>
	/// <returns></returns>
	public int GetCurrentLevel()
	{
		return _levelCurrent;
	}

	/// <summary>
	/// Установить новый текущий баланс
	/// </summary>
	/// <param name="value">Новый баланс</param>
	public void SetCurrentMoney(int value)
	{
		_currentMoney = value;
		// The display shows the bank total, not the value that was just set.
		TextViewMoney.text = string.Empty + PrefabController.GetGoldFromBank();
	}

	/// <summary>
	/// Текущий баланс
	/// </summary>
	/// <returns>Текущий баланс</returns>
	public int GetCurrentMoney()
	{
		return _currentMoney;
	}

	/// <summary>
	/// Увеличить уровень баланса
	/// </summary>
	/// <param name="value">Значение, на которое будет увеличен баланс</param>
	public void IncrementCurrentMoney(int value)
	{
		// Gold goes into both banks before the level total, so the display reads the bank after it
		// has been updated.
		PrefabController.AddGoldToMassiveBank(value);
		PrefabController.AddGoldToBank(value);
		
		// The shop is refreshed only when it exists in the loaded scenes.
		if (ShopController.Singleton != null)
			ShopController.Singleton.UpdateGoldBank();
		
		
		_currentMoney += value;
		TextViewMoney.text = string.Empty + PrefabController.GetGoldFromBank();
	}

	/// <summary>
	/// Установить новое количество здоровья
	/// </summary>
	/// <param name="value"></param>
	public void SetCurrentHealth(int value)
	{
		_currentHealth = value;
		TextViewHealth.text = string.Empty + _currentHealth;
	}

	/// <summary>
	/// Получить текущее здоровье
	/// </summary>
	/// <returns></returns>
	public int GetCurrentHealth()
	{
		return _currentHealth;
	}

	/// <summary>
	/// Уменьшить текущее здоровье
	/// </summary>
	/// <param name="damage">На какое значение уменьшить</param>
	public void DecrementCurrentHealth(int damage)
	{
		// Health is clamped at 0, so it never shows a negative value.
		_currentHealth -= damage;
		if (_currentHealth < 0)
		{
			_currentHealth = 0;
		}
		// Any call clears the no-damage quest, even one with zero damage.
		AchivmentNoDamageOnLevel = false;
		// Losing 50 health or more fails the quest. For example, 150 max health dropping to 100
		// fails it.
		if (_currentHealth <= _maxHealth - 50)
		{
			AchivmentNoLose50Hp = false;
		}
		TextViewHealth.text = string.Empty + _currentHealth;
		// Reaching zero triggers Lose, which does nothing in the tutorial and does nothing if the
		// level is already lost.
		if (_currentHealth <= 0)
		{
			Lose();
		}
	}

	/// <summary>
	/// Сброс достижений уровня
	/// </summary>
	public void RestartLevelAchivments()
	{
		AchivmentNoDamageOnLevel = true;
		AchivmentNoLose50Hp = true;
		AchivmentFreezeEnemyOnStack = false;
		AchivmentDamageEnemyOnStack = false;
		AchivmentPoisonEnemyOnStack = false;
		NoUseFreeze = true;
		NoUseFireball = true;
		NoUseLight = true;
		NoUsePoison = true;
	}

	/// <summary>
	/// Применение настроек на уровень
	/// </summary>
	public void ParseLevelSettings()
	{
		//Если это обучение, то устанавливаем количество закрытых заклинаний в 0
		if (Application.loadedLevelName == "TutorialBase")
		{
			LevelSettings.MaxFreeze = 0;
			LevelSettings.MaxFireball = 0;
			LevelSettings.MaxPoison = 0;
			LevelSettings.MaxLight = 0;

		}
		
		//Парсинг количества магии на уровне
		ShellSpawner.Singleton.MaxFreeze = LevelSettings.MaxFreeze;
        ShellSpawner.Singleton.MaxFireBall = LevelSettings.MaxFireball;
        ShellSpawner.Singleton.MaxPoison = LevelSettings.MaxPoison;
        ShellSpawner.Singleton.MaxLight = LevelSettings.MaxLight;

        //Парсинг количества времени и монет 
        TimeForWin = LevelSettings.TimeForWin;
        MoneyForWin = LevelSettings.MoneyForWin;
        _levelCurrent = LevelSettings.LevelId;


        //Парсинг настроек типов противников для спавнера
        EnemySpawner.Singleton.SpawningEvents.Clear();
        EnemySpawner.Singleton.UpSpawningEvents.Clear();
        // Weights are copied by position. Extra settings beyond the spawner's enemy list are
        // ignored.
        for (int i = 0; i < LevelSettings.SpawningEnemiesProbabilites.Count; i++)
        {
	        if (EnemySpawner.Singleton.SpawningEnemies.Count <= i)
	        {
		        break;
	        }
	        EnemySpawner.Singleton.SpawningEnemies[i].ProbabilityWeight = LevelSettings.SpawningEnemiesProbabilites[i];
        }

        // Enemies without a configured weight get weight 0. For example, 3 weights for 5 enemies
        // leaves enemies 3 and 4 at 0.
        for (int i = LevelSettings.SpawningEnemiesProbabilites.Count; i < EnemySpawner.Singleton.SpawningEnemies.Count; i++)
        {
	        if (EnemySpawner.Singleton.SpawningEnemies.Count <= i)
	        {
		        break;
	        }
	        EnemySpawner.Singleton.SpawningEnemies[i].ProbabilityWeight = 0;
        }
        
        // One event is created per gold value, and this list decides how many events exist.
        for (int i = 0; i < LevelSettings.GoldForEventsWhitSpawn.Count; i++)
        {
	        var e = new EnemySpawner.SpawningEvent();
	        e.MoneyForEvents = LevelSettings.GoldForEventsWhitSpawn[i];
	        EnemySpawner.Singleton.SpawningEvents.Add(e);
        }
        
        for (int i = 0; i < LevelSettings.GoldForEventsWhitUpSpawnProbability.Count; i++)
        {
	        var e = new EnemySpawner.UpSpawningEvent();
	        e.MoneyForEvents = LevelSettings.GoldForEventsWhitUpSpawnProbability[i];
	        EnemySpawner.Singleton.UpSpawningEvents.Add(e);
        }
        
        // The index and count lists must not be longer than the gold list, or indexing the events
        // throws.
        for (int i = 0; i < LevelSettings.IndexForEventsWhitSpawn.Count; i++)
        {
	        EnemySpawner.Singleton.SpawningEvents[i].IndexInSpawning = LevelSettings.IndexForEventsWhitSpawn[i];
        }
        
        for (int i = 0; i < LevelSettings.CountForEventsWhitSpawn.Count; i++)
        {
	        EnemySpawner.Singleton.SpawningEvents[i].Count = LevelSettings.CountForEventsWhitSpawn[i];
        }
        
        // This list must not be longer than the up-spawn gold list, or indexing throws.
        for (int i = 0; i < LevelSettings.UpSpawnProbabilityEvents.Count; i++)
        {
	        EnemySpawner.Singleton.UpSpawningEvents[i].UpSpawning = LevelSettings.UpSpawnProbabilityEvents[i];
        }
        EnemySpawner.Singleton.TimeForSpawn = LevelSettings.IntervalForSpawnEnemy;
	}

	/// <summary>
	/// Установка общих настроек
	/// </summary>
	void Start()
	{
		if (MoPubApi.Singleton != null)
			MoPubApi.Singleton.RequestInterstitial();


		// Settings must be parsed before health, the displays and the spell unlocks below, because
		// these read LevelSettings or the spawners.
		ParseLevelSettings();
		
		//Установка значения солнца (начального здоровья героя)
		SetStartHp();
		
		//Установка числового значения здоровья
		TextViewHealth.text = string.Empty + _currentHealth;
		
		//Установка числового значения монет
		TextViewMoney.text = string.Empty + (PrefabController.GetGoldFromBank() + _currentMoney);
		
		//Установка числового значения маны в игре
		UpdateMana();
		
		//Получение ссылки на контроллер панели завершения уровня
		winPanelController = WinPanel.GetComponent<WinPanelController>();
		
		// Every object is told to start playing before the state is set to Game.
		CallForAll("OnPlayGame");
		state = State.Game;
		if(!Application.loadedLevelName.Equals("TutorialBase"))
			Invoke("ShowStartMessageDelay", 0.5f);
		

		//Для наглядности, отображаем доступную в бое на этом уровне магию
		PrefabController.SetShellOpen(CONSTANTS.CHARACTERISTICS.SHELL);
		PrefabController.SetShellOpen(CONSTANTS.CHARACTERISTICS.HEALTH);
		if (LevelSettings.MaxFireball > 0)
		{
			PrefabController.SetShellOpen(CONSTANTS.CHARACTERISTICS.FIREBALL);
		}
		if (LevelSettings.MaxFreeze > 0)
		{
			PrefabController.SetShellOpen(CONSTANTS.CHARACTERISTICS.FREEZE);
		}
		if (LevelSettings.MaxLight > 0)
		{
			PrefabController.SetShellOpen(CONSTANTS.CHARACTERISTICS.LIGHT);
		}
		if (LevelSettings.MaxPoison > 0)
		{
			PrefabController.SetShellOpen(CONSTANTS.CHARACTERISTICS.POISON);
		}

		if(SocialController.Singleton != null)
			SocialController.Singleton.ReportLeaderboardScore("LEADERBOARD_ID", PrefabController.GetGoldFromMassiveBank());
	}

	/// <summary>
	/// Отложенная загрузка стартового сообщения
	/// </summary>
	public void ShowStartMessageDelay()
	{
		ShowMessage(LevelSettings.StartingText);
	}
	
	/// <summary>
	/// Вызов игрового сообщения
	/// </summary>
	/// <param name="text">Текст сообщения</param>
	public void ShowMessage(string text)
	{
		//Если текст сообщения пуст, то ничего не делаем
		if (string.IsNullOrEmpty(text))
			return;
		
		//Ставим на паузу
		Pause();
		//Меняем состояние
		state = State.Pause;
		//Присваиваем сообщение
		TextMessage.text = text;
		//Показываем
		PanelsManager.Singlethon.Show(MessagePanel);
		//Ставим на паузу
		Pause();
	}

	public void AdsViewing(bool viewAds = true)
	{
		if (viewAds)
		{
			// A watched ad always grants 500 mana and closes the offer panel. A declined or failed
			// ad leaves the panel open.
			ShopController.Singleton.AddMana(500);
			CloseManaMessage();
		}
	}
	
	public void ViewAdsForMana()
	{
		// The ad's result tells AdsViewing whether it was watched to the end; with no ad shown
		// nothing is granted.
		if (!SocialController.Singleton.ShowUnity3DAds(AdsViewing))
		{
			AdsViewing(false);
		}
	}
	
	/// <summary>
	/// Показать окно с предложением купить ману
	/// </summary>
	public void ShowManaMessage()
	{
		//Если это обучение, то мана никогда не заканчивается
		if (ShowAds && Application.loadedLevelName.Equals("TutorialBase"))
		{
			return;
		}
		
		//Ставим на паузу
		Pause();
		//Меняем состояние
		state = State.Pause;
		
		
		//Показываем
		PanelsManager.Singlethon.Show(ManaPanel);
		//Ставим на паузу
		Pause();
	}
	
	/// <summary>
	/// Закрыть окно с предложением купить ману
	/// </summary>
	public void CloseManaMessage()
	{
		//Убираем паузу
		Continue();
		// This flag is set the first time the panel closes, whether mana was granted or not.
		ShowAds = true;
		//Меняем состояние
		state = State.Game;
		
		//Закрываем
		PanelsManager.Singlethon.Close(ManaPanel);
		//Убираем паузу
		Continue();
	}

	/// <summary>
	/// Обновить значения маны
	/// </summary>
	public void UpdateMana()
	{
		TextViewMana.text = string.Empty + PrefabController.GetCurrentMana();
		// A value of 1 or less counts as out of mana, not just 0.
		if (PrefabController.GetCurrentMana() <= 1)
		{
			// In the tutorial mana is refilled by 500 instead of showing the offer. The recursive
			// call ends once the refill lifts mana above 1.
			if (Application.loadedLevelName.Equals("TutorialBase"))
			{
				PrefabController.IncrementCurrentMana(500);
				singleton.UpdateMana();
			}
			else
			{
				ShowManaMessage();
			}
		}
	}

	/// <summary>
	/// Применение улучшений к здоровью
	/// </summary>
	public void SetStartHp()
	{
		int addHp = PrefabController.GetCharacteristicsLevel(CONSTANTS.CHARACTERISTICS.HEALTH);
		// Each health upgrade level adds 25 to the maximum. For example, upgrade level 2 gives 100
		// + 50 = 150. The field is added to rather than set, so calling this twice stacks the
		// bonus.
		_maxHealth += addHp * 25;
		// The level starts at full health after the bonus is applied.
		_currentHealth = _maxHealth;
	}
	
	/// <summary>
	/// Проверка на то что процесс игры идет
	/// </summary>
	/// <returns>true - процесс идет; false - не идет</returns>
	public static bool InGame()
	{
		// With no GameManager in the scene this reports true, so callers keep running outside a
		// level scene.
		if (singleton != null)
		{
			return singleton.state.Equals(State.Game);
		}
		return true;
	}

	/// <summary>
	/// Метод для вызова по нажатию на пальцем в приложении или мышкой (для телефонов или компьютера)
	/// </summary>
	public void TapToTapImage()
	{
		if (state.Equals(State.Menu))
		{
			state = State.Game;
		}
	}
	
	/// <summary>
	/// Вызвать метод для всех объектов на сцене
	/// </summary>
	/// <param name="function">Название метода</param>
	void CallForAll (string function)
	{
		//Ищем все объекты на сцене
		object[] gameObjects = GameObject.FindObjectsOfType(typeof(GameObject));
		//Проходимся по всем объектам
		foreach (GameObject go in gameObjects)
		{
			//Для каждого объекта вызываем метод.
			//При этом, если одного из объекта нет, то проигнорировать этот момент
			go.SendMessage(function, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Возобновить игру
	/// </summary>
	public void Continue()
	{
		if (state.Equals(State.Pause)|| state.Equals(State.Menu))
		{
			state = State.Game;
			CallForAll("OnPlayGame");
		}
	}
	
	/// <summary>
	/// Включить игру
	/// </summary>
	public void Play()
	{
		CallForAll("OnPlayGame");
	}
	
	/// <summary>
	/// Остановить игру
	/// </summary>
	public void Pause()
	{
		state = State.Pause;
		// Every pause rebuilds the quest rows in the pause menu from the current flags.
		SetLevelAchivments(QuestsInPauseMenu);
		CallForAll("OnPauseGame");
	}
	
	/// <summary>
	/// Остановить игру в связи с проигрышем (если игра была до этого установлена на паузу)
	/// </summary>
	public void UnpauseToLose()
	{
		// This only acts from Pause. From Game, Win or Lose it does nothing.
		if (state.Equals(State.Pause))
		{
			state = State.Lose;
			SetLevelAchivments(QuestsInLoseMenu);
			
			// Saved quest progress is cleared only for a level that has never been completed, so
			// an earlier win keeps its quests.
			if(PrefabController.GetLevelCompleate(_levelCurrent) <= 0)
				PrefabController.ClearLevelAchivments(_levelCurrent);
			
			CallForAll("OnLoseGame");
		}
	}

	/// <summary>
	/// Корутина анимаци проигрыша
	/// </summary>
	/// <returns></returns>
	public IEnumerator LoseAnimation()
	{
		// The state is set before the first yield, so Lose sees Lose at once and will not start
		// this coroutine a second time.
		state = State.Lose;
		CallForAll("OnLoseGame");
		if(PrefabController.GetLevelCompleate(_levelCurrent) <= 0)
			PrefabController.ClearLevelAchivments(_levelCurrent);
		yield return new WaitForSeconds(1f);
		SetLevelAchivments(QuestsInLoseMenu);
		PanelsManager.Singlethon.Show(LosePanel);
		// After the lose panel shows, every animator in the scene is frozen.
		Animator[] anims = GameObject.FindObjectsOfType<Animator>();
		foreach (Animator animator in anims)
		{
			animator.speed = 0;
			animator.Stop();
		}

		yield return new WaitForSeconds(0.5f);
		// The interstitial shows half a second after the panel, and only if the ad service exists.
		if (MoPubApi.Singleton != null)
			MoPubApi.Singleton.ShowInterstitial();
	}

	public IEnumerator WinAnimation()
	{
		// The win panel appears 1.5 seconds after the call, once every animator has been frozen.
		yield return new WaitForSeconds(1.5f);
		
		Animator[] anims = GameObject.FindObjectsOfType<Animator>();
		foreach (Animator animator in anims)
		{
			animator.speed = 0;
			animator.Stop();
		}
		
		yield return new WaitForSeconds(0f);
		PanelsManager.Singlethon.Show(WinPanel);
		NoislyController.Initiates.Play("Win");
		state = State.Win;
		CallForAll("OnWinGame");
		// The level is marked complete before the quests are built, so the finish entry reads as
		// done.
		PrefabController.SetLevelCompleate(LevelSettings.LevelId);
		SetLevelAchivmentsForWinPanel();
		// This call stores the quest results and pays their gold. The pause-menu rows are reused
		// to show them.
		SetLevelAchivmentsAddGold(QuestsInPauseMenu);
		// Adding zero only refreshes the gold display after the quest rewards.
		IncrementCurrentMoney(0);
		SocialController.Singleton.ReportScore(LevelSettings.LevelId);

		// The checks are nested, so one win reports every lower milestone too. For example, level
		// 25 reports both the 10-level and the 20-level achievements.
		if (LevelSettings.LevelId > 9)
		{
			SocialController.Singleton.ReportAchivmentProgress(CONSTANTS.Achivment10Levels, 100);
			if (LevelSettings.LevelId > 19)
			{
				SocialController.Singleton.ReportAchivmentProgress(CONSTANTS.Achivment20Levels, 100);
				if (LevelSettings.LevelId > 29)
				{
					SocialController.Singleton.ReportAchivmentProgress(CONSTANTS.Achivment30Levels, 100);
					if (LevelSettings.LevelId > 39)
					{
						SocialController.Singleton.ReportAchivmentProgress(CONSTANTS.Achivment40Levels, 100);
					}
				}
			}
		}
		
		MoPubApi.Singleton.ShowInterstitial();
	}
	
	/// <summary>
	/// Остановить игру в связи с проигрышем
	/// </summary>
	public void Lose()
	{
		// The tutorial can never be lost.
		if (Application.loadedLevelName == "TutorialBase")
		{
			return;
		}
		
		if (state.Equals(State.Lose))
		{
			return;
		}
		StartCoroutine(LoseAnimation());
		// The first-fail achievement is reported on every loss, not just the first one.
		SocialController.Singleton.ReportAchivmentProgress(CONSTANTS.AchivmentFirstFail, 100);
	}
	
	/// <summary>
	/// Остановить игру в связи с выигрышем
	/// </summary>
	public void Win()
	{
		//Если игрок не набрал монет, то не происходит выигрыша
		if (_currentMoney >= MoneyForWin)
		{
			StartCoroutine(WinAnimation());
		}
	}
	
	/// <summary>
	/// Загрузить сцену через сцену заставки
	/// </summary>
	/// <param name="sceneName">Название загружаемой сцены</param>
	public void LoadSceneBySplash(string sceneName = "MainMenu")
	{
		LoadingScreen.NextLoadingScene = sceneName;
		// Build index 0 is loaded first, and it is expected to open the scene stored in
		// NextLoadingScene.
		Application.LoadLevel(0);
	}
	
	/// <summary>
	/// Загрузить сцену главного меню
	/// </summary>
	public void LoadMenu()
	{
		//Загружаем главное меню
		Application.LoadLevel("MainMenu");
	}
	
	
	/// <summary>
	/// Перезагрузить текущую сцену
	/// </summary>
	public void RestartLevel()
	{
		//Перезапускаем сцену
		Application.LoadLevel(Application.loadedLevel);
	}
	
	
	/// <summary>
	/// Оформление окна с квестами и их условиями
	/// </summary>
	/// <param name="quests">Контейнер с объектами отображения квестов</param>
	/// <param name="questCount">Количество доступных квестов</param>
	/// <param name="TextQuests">Названия квестов</param>
	/// <param name="TextQuestsMoney">Вознаграждение за выполнение Названия квестов</param>
	/// <param name="QuestCompleate">Флаг, выполнился ли квест</param>
	public static void CompleateList(List<Quest> quests, int questCount, List<string> TextQuests, List<string> TextQuestsMoney, List<bool> QuestCompleate)
	{
		//Проходимся по всем элементам отображения квестов
		for (int i = 0; i < quests.Count; i++)
		{
			//Элементы после третьего скрываются
			if (i > 2)
			{
				quests[i].TextQuest.gameObject.SetActive(false);
				quests[i].TextQuestMoney.gameObject.SetActive(false);
				quests[i].ImageFailed.gameObject.SetActive(false);
				quests[i].ImageMoney.gameObject.SetActive(false); //отключаем по умолчанию значки
			}
			//вывоз квеста
			else if(i < questCount && i < TextQuests.Count)
			{
				quests[i].TextQuest.text = TextQuests[i];
				quests[i].TextQuestMoney.text = TextQuestsMoney[i];
				
				// The fail and gold icons are always opposites, so exactly one of them shows for a
				// filled row.
				quests[i].ImageFailed.enabled = !QuestCompleate[i];
				quests[i].ImageMoney.enabled = QuestCompleate[i];
				
			}
			//если нет квеста
			else
			{
				// A row with no quest hides the whole container that holds the icon, not just the
				// icon.
				quests[i].ImageFailed.transform.parent.gameObject.SetActive(false);
			}

		}
	}

	/// <summary>
	/// Установка внешнего вида квестов для панели выигрыша
	/// </summary>
	public void SetLevelAchivmentsForWinPanel()
	{
		//Задание флаг выполнения заданий на уровне
		int questCount = 0;
		
		List<string> TextQuests = new List<string>();
		TextQuests.Add(CONSTANTS.ActiveAchivmentMissionCompleateAbout);
		
		var TextQuestsMoney = new List<string>();
		TextQuestsMoney.Add(string.Empty + LevelSettings.MoneyForWin);
		var QuestStatus = new List<bool>();
		// The finish entry is always marked done here, because this panel is only built after a
		// win.
		QuestStatus.Add(true);
		// questCount leaves out the finish entry, so the first optional quest is stored under index
		// 0, the slot SetLevelAchivmentsAddGold, MenuManager and LevelButtonInfo use for it.
		
		//AchivmentDamageEnemyOnStack - массовый урон
		if (LevelSettings.ActiveAchivmentDamageEnemyOnStack)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentDamageEnemyOnStackAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentDamageEnemyOnStack;
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, AchivmentDamageEnemyOnStack, currentMoneyQuest );
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(AchivmentDamageEnemyOnStack);
			questCount++;
		}

		//AchivmentFreezeEnemyOnStack - заморозить группу врагов
		if (LevelSettings.ActiveAchivmentFreezeEnemyOnStack)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentFreezeEnemyOnStackAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentFreezeEnemyOnStack;
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, AchivmentFreezeEnemyOnStack, currentMoneyQuest );
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(AchivmentFreezeEnemyOnStack);
			questCount++;
		}
		//AchivmentNoDamageOnLevel - пройти уровень без урона
		if (LevelSettings.ActiveAchivmentNoDamageOnLevel)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentNoDamageOnLevelAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentNoDamageOnLevel;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, AchivmentNoDamageOnLevel, currentMoneyQuest );
			QuestStatus.Add(AchivmentNoDamageOnLevel);
			questCount++;
		}

		//AchivmentNoLose50Hp - потерять не более 50 жизней
		if (LevelSettings.ActiveAchivmentNoLose50Hp)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentNoLose50HpAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentNoLose50Hp;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, AchivmentNoLose50Hp, currentMoneyQuest );
			QuestStatus.Add(AchivmentNoLose50Hp);
			questCount++;
		}

		//AchivmentNoMissSpells - не промахнуться ни разу магией
		if (LevelSettings.ActiveAchivmentNoMissSpells)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentNoMissSpellsAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentNoMissSpells;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, AchivmentNoMissSpells, currentMoneyQuest );
			QuestStatus.Add(AchivmentNoMissSpells);
			questCount++;
		}

		//AchivmentPoisonEnemyOnStack - массовый урон ядо.огнём
		if (LevelSettings.ActiveAchivmentPoisonEnemyOnStack)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentPoisonEnemyOnStackAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentPoisonEnemyOnStack;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, AchivmentPoisonEnemyOnStack, currentMoneyQuest );
			QuestStatus.Add(AchivmentPoisonEnemyOnStack);
			questCount++;
		}

		//NoUseFireball - пройти уровень без огне шара
		if (LevelSettings.ActiveNoUseFireball)
		{
			TextQuests.Add(CONSTANTS.ActiveNoUseFireballAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveNoUseFireball;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, NoUseFireball, currentMoneyQuest );
			QuestStatus.Add(NoUseFireball);
			questCount++;
		}

		//NoUseFreeze - пройти уровень без заморозки
		if (LevelSettings.ActiveNoUseFreeze)
		{
			TextQuests.Add(CONSTANTS.ActiveNoUseFreezeAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveNoUseFreeze;
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, NoUseFreeze, currentMoneyQuest );
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(NoUseFreeze);
			questCount++;
		}

		//NoUseLight - пройти уровень без освещения
		if (LevelSettings.ActiveNoUseLight)
		{
			TextQuests.Add(CONSTANTS.ActiveNoUseLightAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveNoUseLight;
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, NoUseLight, currentMoneyQuest );
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(NoUseLight);
			questCount++;
		}

		//NoUsePoison - пройти уровень без яда
		if (LevelSettings.ActiveNoUsePoison)
		{
			TextQuests.Add(CONSTANTS.ActiveNoUsePoisonAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveNoUsePoison;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, NoUsePoison, currentMoneyQuest );
			QuestStatus.Add(NoUsePoison);
			questCount++;
		}

		winPanelController.SetWinTitle(LevelSettings.LevelId);
		// questCount leaves out the finish entry, so adding 1 gives the list length. For example,
		// with two active quests the lists hold 3 items and 3 is passed.
		winPanelController.ShowResult(questCount + 1, TextQuests, TextQuestsMoney, QuestStatus);
	}
	/// <summary>
	/// Установка внешнего вида квестов
	/// </summary>
	public void SetLevelAchivments(List<Quest> listForCall)
	{
		
		
		//Задание флаг выполнения заданий на уровне
		int questCount = 0;
		
		List<string> TextQuests = new List<string>();
		TextQuests.Add(CONSTANTS.ActiveAchivmentMissionCompleateAbout);
		
		var TextQuestsMoney = new List<string>();
		TextQuestsMoney.Add(string.Empty + LevelSettings.MoneyForWin);
		var QuestStatus = new List<bool>();

		// Finish is shown as done only while the hero is alive and the level has been completed
		// before. At zero health it is always shown as failed.
		if (_currentHealth > 0)
		{
			
			QuestStatus.Add(PrefabController.GetLevelCompleate(LevelSettings.LevelId) > 0);
		}
		else
		{
			QuestStatus.Add(false);
		}

		
		//AchivmentDamageEnemyOnStack - массовый урон
		if (LevelSettings.ActiveAchivmentDamageEnemyOnStack)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentDamageEnemyOnStackAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentDamageEnemyOnStack;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(AchivmentDamageEnemyOnStack);
			questCount++;
		}

		//AchivmentFreezeEnemyOnStack - заморозить группу врагов
		if (LevelSettings.ActiveAchivmentFreezeEnemyOnStack)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentFreezeEnemyOnStackAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentFreezeEnemyOnStack;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(AchivmentFreezeEnemyOnStack);
			questCount++;
		}
		//AchivmentNoDamageOnLevel - пройти уровень без урона
		if (LevelSettings.ActiveAchivmentNoDamageOnLevel)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentNoDamageOnLevelAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentNoDamageOnLevel;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(AchivmentNoDamageOnLevel);
			questCount++;
		}

		//AchivmentNoLose50Hp - потерять не более 50 жизней
		if (LevelSettings.ActiveAchivmentNoLose50Hp)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentNoLose50HpAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentNoLose50Hp;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(AchivmentNoLose50Hp);
			questCount++;
		}

		//AchivmentNoMissSpells - не промахнуться ни разу магией
		if (LevelSettings.ActiveAchivmentNoMissSpells)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentNoMissSpellsAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentNoMissSpells;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(AchivmentNoMissSpells);
			questCount++;
		}

		//AchivmentPoisonEnemyOnStack - массовый урон ядо.огнём
		if (LevelSettings.ActiveAchivmentPoisonEnemyOnStack)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentPoisonEnemyOnStackAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentPoisonEnemyOnStack;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(AchivmentPoisonEnemyOnStack);
			questCount++;
		}

		//NoUseFireball - пройти уровень без огне шара
		if (LevelSettings.ActiveNoUseFireball)
		{
			TextQuests.Add(CONSTANTS.ActiveNoUseFireballAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveNoUseFireball;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(NoUseFireball);
			questCount++;
		}

		//NoUseFreeze - пройти уровень без заморозки
		if (LevelSettings.ActiveNoUseFreeze)
		{
			TextQuests.Add(CONSTANTS.ActiveNoUseFreezeAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveNoUseFreeze;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(NoUseFreeze);
			questCount++;
		}

		//NoUseLight - пройти уровень без освещения
		if (LevelSettings.ActiveNoUseLight)
		{
			TextQuests.Add(CONSTANTS.ActiveNoUseLightAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveNoUseLight;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(NoUseLight);
			questCount++;
		}

		//NoUsePoison - пройти уровень без яда
		if (LevelSettings.ActiveNoUsePoison)
		{
			TextQuests.Add(CONSTANTS.ActiveNoUsePoisonAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveNoUsePoison;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(NoUsePoison);
			questCount++;
		}

		// questCount here leaves out the finish entry, so adding 1 gives the list length. For
		// example, with two active quests the lists hold 3 items and 3 is passed.
		CompleateList(listForCall, questCount + 1, TextQuests, TextQuestsMoney, QuestStatus);
	}

	/// <summary>
	/// Установка внешнего вида квестов и выдача вознаграждений
	/// </summary>
	public void SetLevelAchivmentsAddGold(List<Quest> listForCall)
	{
		
		
		//Задание флаг выполнения заданий на уровне
		int questCount = 0;
		
		List<string> TextQuests = new List<string>();
		TextQuests.Add(CONSTANTS.ActiveAchivmentMissionCompleateAbout);
		
		var TextQuestsMoney = new List<string>();
		TextQuestsMoney.Add(string.Empty + LevelSettings.MoneyForWin);
		var QuestStatus = new List<bool>();

		if (_currentHealth > 0)
		{
			// Finish is shown as done only while the hero is alive and the level was completed
			// before.
			QuestStatus.Add(PrefabController.GetLevelCompleate(LevelSettings.LevelId) > 0);
		}
		else
		{
			QuestStatus.Add(false);
		}

		
		//AchivmentDamageEnemyOnStack - массовый урон
		if (LevelSettings.ActiveAchivmentDamageEnemyOnStack)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentDamageEnemyOnStackAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentDamageEnemyOnStack;
			// The first optional quest is stored under index 0 here, because the finish entry is
			// not counted.
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, AchivmentDamageEnemyOnStack, currentMoneyQuest );
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(AchivmentDamageEnemyOnStack);
			questCount++;
		}

		//AchivmentFreezeEnemyOnStack - заморозить группу врагов
		if (LevelSettings.ActiveAchivmentFreezeEnemyOnStack)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentFreezeEnemyOnStackAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentFreezeEnemyOnStack;
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, AchivmentFreezeEnemyOnStack, currentMoneyQuest );
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(AchivmentFreezeEnemyOnStack);
			questCount++;
		}
		//AchivmentNoDamageOnLevel - пройти уровень без урона
		if (LevelSettings.ActiveAchivmentNoDamageOnLevel)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentNoDamageOnLevelAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentNoDamageOnLevel;
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, AchivmentNoDamageOnLevel, currentMoneyQuest );
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(AchivmentNoDamageOnLevel);
			questCount++;
		}

		//AchivmentNoLose50Hp - потерять не более 50 жизней
		if (LevelSettings.ActiveAchivmentNoLose50Hp)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentNoLose50HpAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentNoLose50Hp;
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, AchivmentNoLose50Hp, currentMoneyQuest );
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(AchivmentNoLose50Hp);
			questCount++;
		}

		//AchivmentNoMissSpells - не промахнуться ни разу магией
		if (LevelSettings.ActiveAchivmentNoMissSpells)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentNoMissSpellsAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentNoMissSpells;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, AchivmentNoMissSpells, currentMoneyQuest );
			QuestStatus.Add(AchivmentNoMissSpells);
			questCount++;
		}

		//AchivmentPoisonEnemyOnStack - массовый урон ядо.огнём
		if (LevelSettings.ActiveAchivmentPoisonEnemyOnStack)
		{
			TextQuests.Add(CONSTANTS.ActiveAchivmentPoisonEnemyOnStackAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveAchivmentPoisonEnemyOnStack;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, AchivmentPoisonEnemyOnStack, currentMoneyQuest );
			QuestStatus.Add(AchivmentPoisonEnemyOnStack);
			questCount++;
		}

		//NoUseFireball - пройти уровень без огне шара
		if (LevelSettings.ActiveNoUseFireball)
		{
			TextQuests.Add(CONSTANTS.ActiveNoUseFireballAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveNoUseFireball;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, NoUseFireball, currentMoneyQuest );
			QuestStatus.Add(NoUseFireball);
			questCount++;
		}

		//NoUseFreeze - пройти уровень без заморозки
		if (LevelSettings.ActiveNoUseFreeze)
		{
			TextQuests.Add(CONSTANTS.ActiveNoUseFreezeAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveNoUseFreeze;
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, NoUseFreeze, currentMoneyQuest );
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(NoUseFreeze);
			questCount++;
		}

		//NoUseLight - пройти уровень без освещения
		if (LevelSettings.ActiveNoUseLight)
		{
			TextQuests.Add(CONSTANTS.ActiveNoUseLightAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveNoUseLight;
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, NoUseLight, currentMoneyQuest );
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			QuestStatus.Add(NoUseLight);
			questCount++;
		}

		//NoUsePoison - пройти уровень без яда
		if (LevelSettings.ActiveNoUsePoison)
		{
			TextQuests.Add(CONSTANTS.ActiveNoUsePoisonAbout);
			var currentMoneyQuest = LevelSettings.GoldActiveNoUsePoison;
			TextQuestsMoney.Add(string.Empty + currentMoneyQuest);
			PrefabController.SetQuestForLevel(LevelSettings.LevelId, questCount, NoUsePoison, currentMoneyQuest );
			QuestStatus.Add(NoUsePoison);
			questCount++;
		}
		
		// questCount here leaves out the finish entry, so adding 1 gives the list length.
		CompleateList(listForCall, questCount + 1, TextQuests, TextQuestsMoney, QuestStatus);
	}

	/// <summary>
	/// Игровое состояние
	/// </summary>
	public enum State
	{
		/// <summary>
		/// Состояние в меню (начало игры, магазин, окно перекладывания)
		/// </summary>
		Menu = 0,
		/// <summary>
		/// В игре, уровни
		/// </summary>
		Game = 1,
		/// <summary>
		/// в состоянии паузы
		/// </summary>
		Pause = 2,
		/// <summary>
		/// При проигрыше
		/// </summary>
		Lose = 3,
		/// <summary>
		/// При выигрыше
		/// </summary>
		Win = 4
	}
}
