/// <summary>
/// Endless generator that inherits geysers and rivers without changes.
/// </summary>
public class TGThurioEndless : TGThurioGeyserRiver
{
	public TGThurioEndless()
	{}

	public override void dispose()
	{
		base.dispose();
	}
}
