/// <summary>
/// Has no members.
/// </summary>
public class BaseVO
{
}
