// Stand-in for Stan's Android Native GooglePlayUtils (global namespace): the advertising id lookup's
// event (nothing asks for the id in this build).
using System;

public class GooglePlayUtils
{
	public static Action<GP_AdvertisingIdLoadResult> ActionAdvertisingIdLoaded = delegate { };
}
