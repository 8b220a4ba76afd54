/// <summary>
/// Game phases; GameStates.currentState holds the current one in a static field.
/// </summary>
public enum GAME_STATE {
	GAME_PLAY, LEVEL_WIN
}

public class GameStates {

	public static GAME_STATE currentState;

}
