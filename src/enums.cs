/// <summary>
/// Shared enums for screens, stages, directions, bonus kinds and the game's state;
/// GameState.Playing is the only state that allows power-up pickup.
/// </summary>
public enum Scene { LOADING, TITLE, MAP, LEVEL_SELECTION, MAIN, PURCHASE_ITEMS, CURRENCY, SETTINGS, PREMIUM_STORE }
public enum Stage { BEDROOM, LINEN, ATTIC, BASEMENT, BACKYARD }

public enum DIRECTIONS { RIGHT, UP, DOWN, LEFT, TOPRIGHT, TOPLEFT, BOTTOMRIGHT, BOTTOMLEFT }
public enum BONUS { ALL, ITEM, COIN, CANDY }
public enum GameState { GeneralTutorial, MonsterTutorial, NotStarted, Playing, Completed, Failed, Respawning, Paused} 
