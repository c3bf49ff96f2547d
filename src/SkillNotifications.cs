/// <summary>
/// Notification name sent after a role's skill bags are updated.
/// </summary>
public sealed class SkillNotifications{
	public const string ROLE_SKILLS_CHANGED = "ROLE_SKILLS_CHANGED";
}
