/// <summary>
/// Animation states that playAnimation switches on.
/// </summary>
public enum AniState
{
	None,
	Idle,
	Walk,
	Hit,
	Dead,
	Revive
}
