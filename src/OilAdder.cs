using GameDataEditor;

/// <summary>
/// Fuel of the user's current car (its Car record's oilCarNow).
/// </summary>
public class OilAdder
{
	static OilAdder sington;

	public static OilAdder GetSington()
	{
		if (sington == null)
		{
			sington = new OilAdder();
		}
		return sington;
	}

	/// <summary>
	/// Refills the current car's tank to its starting fuel, e.g. oilStart 100 makes oilCarNow 100.
	/// </summary>
	public void ResetOilInfo()
	{
		GDECarData car;
		Main.Sington().GetGameDate().TryGetCustom(Main.Sington().GetUserData().nowcar, out car);
		car.oilCarNow = car.oilStart;
	}
}
