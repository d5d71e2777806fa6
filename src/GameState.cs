/// <summary>
/// Holds one static game phase shared across scenes and controllers.
/// </summary>
public class GameState {
    public enum State{
        Empty,
        Play,
        Moderate,
        Over
    }
    public static State state;
}
