// Stand-in for the Unbiased Time asset (class UnbiasedTime): a clock the player cannot move by
// changing the device time. Here it is the system clock.
using System;

public class UnbiasedTime {
	static UnbiasedTime instance;

	public static UnbiasedTime Instance {
		get {
			if (instance == null) {
				instance = new UnbiasedTime();
			}
			return instance;
		}
	}

	public DateTime Now() {
		return DateTime.Now;
	}
}
