// Stand-in for the rate-me prompt: no prompt is shown; CompleteLevel calls its follow-up at once.
public class RatemeLevelHandler
{
    static RatemeLevelHandler instance;

    public static RatemeLevelHandler GetInstance()
    {
        return instance ?? (instance = new RatemeLevelHandler());
    }

    public void CompleteLevel(string level, System.Action onDone)
    {
        onDone();
    }
}
