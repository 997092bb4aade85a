/// <summary>
/// Tells listeners that a unit came onto or left the field.
/// </summary>
public static class UnitManager
{
	public delegate void OnUnitEnterExit();
	public static event OnUnitEnterExit onUnitEnterExit;

	public static void unitEnterExit()
	{
		if( onUnitEnterExit != null )
		{
			onUnitEnterExit();
		}
	}
}
