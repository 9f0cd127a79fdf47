/// <summary>
/// The screens and phases of the game; Game holds the current one and the other scripts switch on it.
/// </summary>
public enum gameStates {Title, MainMenu, SelectShip, SelectColor, SelectName, Highscores, Credits, BuyGame, InGame, Paused, LevelComplete, GameOver, Loading, LevelIntro};
