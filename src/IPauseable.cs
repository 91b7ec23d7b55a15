/// <summary>
/// Everything that stops on pause, loss or win and goes on again on play. GameManager reaches these
/// methods by name.
/// </summary>
public interface IPauseable
{
    bool InGame();

    void OnPauseGame();

    void OnLoseGame();

    void OnWinGame();

    void OnPlayGame();
}
