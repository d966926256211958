public enum ElementMenu // индексы кнопок SceneMenu.buttons
{
	/// <summary>
	/// Reordering or inserting a value shifts the index of every later button in SceneMenu.buttons.
	/// </summary>
	BUTTON_PLAY,
	BUTTON_OPTIONS,
	BUTTON_GM,
	BUTTON_SCORE,
	BUTTON_OUR_GAME,
	BUTTON_EXIT,
	BUTTON_BUY,
	BUTTON_PROFILE
}

//======================================================================
public enum ElementSelectLevel // индексы SceneSelectLevel.levelRenders
{
	/// <summary>
	/// The order must follow SceneSelectLevel.levelRenders, so a new value goes last unless that
	/// array changes too.
	/// </summary>
	NOMBER_LEVEL,
	SCORES_ALL,
	SCORES_SPRITE_ALL,
	SCORES_SPRITE_TEXT
}

//======================================================================
public enum Faces // лица пользователей
{
    /// <summary>
    /// None is 0, which is the value an unset field of this type holds.
    /// </summary>
    None,
    Director,
    Girl,
    GirlAngry, 
    GirlWonder,
    Banker,
    BankerAngry,
    BankerWonder,
    BankerSarcasm,
    Worker
}

//======================================================================
public enum FxType // тип эффекта
{
    Framework, // обычный эффект в префе
    Dust // эффект с пылью
}

//======================================================================
public enum GUICharactersPosition // местоположение юзера на экране
{
    None, // откуд взялся юзер
    Right,
    Left
}

//===========================================================
public enum Goods
{
	/// <summary>
	/// Unity stores enum fields in scenes and prefabs as numbers, so inserting a value here
	/// relabels saved data; add new values at the end.
	/// </summary>
	None,
	Cash,
	Wood,
	Stone,
	Water
}

//======================================================================
public enum InfoType  // сообщения окна инфо
{
	None, // нет сообщения
	PriceJob,// все работы выполнены, отображать ценник
	NoGoods, // нет товаров, необходимых для постройки дома
	NoWorkers, // нет рабочих или на растоянии до постройки по пути рабочих, нет рабочих с инструментом или товарами
	NoPath, // дорога по которой строитель должен дости до постройки не доступна, дольно редкая ошибка пути отказа
	NoTrain, // нет поездов, не возможно доставить товар
	Simaphore,
	Office,
	Factory,
	Watertower,
    Logging,
    PatOffice
}

//===========================================================
public enum JobStatus
{
	None,
	Waiting, // продолжительное ожидание заказа
	WaitingOrderMultiClick, // короткое ожида заказов для множественного нажатия
	Worker, // начата работа над заказом
	WorkerMove, // рабочий двигается к постройке
    // finishing order
    JobEnd, // работа закончена
}

//===========================================================
public enum Jobs
{
	/// <summary>
	/// The same rule applies here: new jobs belong after RiverWallBlock so stored numbers keep
	/// their meaning.
	/// </summary>
	None,
	Trees,
	Simaphore,
	Office,
	Railroad,
	Mail,
	RailroadWeed,
	RailroadBridge,
    JobRiverWall,
	Stone,
    Sawmill,
	Quarry,
	Well,
	WaterPump,
	Sheriff,
	Watertower,
    Bizon,
    RailroadSand,
    Bridge2,
    Station,
    Logging,
    PostOffice,
	RiverWallBlock
}

//======================================================================
public enum MGUINumberColor // переключение цветного свечения от количества
{
    Default,
    Red,
    Gray
}

//===========================================================
/// <summary>
/// Окна 3Д ГУИ игры
/// </summary>
public enum MGUIPanels
{
    /// <summary>
    /// Menu is 0, so an unassigned panel field refers to the menu.
    /// </summary>
    Menu,
    Options,
    ExitToMenu,
    QuestionExit,
    RestartLevel,
    TimeOver,
    Congratulations,
    Profile,
    ProfileRemove,
    Scores,
    SelectGameMode,
    OptionsMultilanguage,
    Thanks
}

//===========================================================
public enum ScoresType // тип засчитываемого рекорда
{
    None,
    Level, // прохождение уровня
	FreeGoods, // сумма всех товаров с учетом расхода на постройк
    FastGame, // быстрое прохождение игры
	FreeTime, // уровень с свободным временем
    NewCalcLevel, // подсчет очков после уровня
    NewCalcGlobal, // подсчет рекорд после всей игры
	NewCalcLevelNoTime, // подсчет очков после уровня без учета времени
    NewCalcGlobalNoTime, // подсчет рекорт в игре без учета времени
    Global
}

//======================================================================
public enum SoundBase // значение выдаваемое в объект базы SoundBase
{
    /// <summary>
    /// Cash is the only value, and it is 0.
    /// </summary>
    Cash, // денюшка
}

//======================================================================
public enum WorkerAnimation
{
    None,
    run,
    run_timber,
    swingaxe,
    hammer,
    pick,
    mail,
    stone,
    water,
    shovel,
    boards
}

//===========================================================
public enum WorkerMessages  // сообщения окна инфо
{
	None,
	NoGoods,
	NoWorker,
	NoPath
}
