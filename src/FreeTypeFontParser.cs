/// <summary>
/// Eagerly created singleton returned by GetInstance, with no other members.
/// </summary>
public class FreeTypeFontParser
{
    private static FreeTypeFontParser instance = new FreeTypeFontParser();

    public static FreeTypeFontParser GetInstance()
    {
        return instance;
    }
}
