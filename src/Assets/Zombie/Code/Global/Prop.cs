/*
 * Lazy singleton mapping a zombie kind to the same-named resource: Walker gives ZCResName.Walker,
 * while None makes Enum.Parse throw.
 */
using System;

public class Prop {
	private static Prop ins;
	public static Prop Ins {
		get {
			if (ins == null) {
				ins = new Prop ();
			}
			return ins;
		}
	}

	public Constants.ZCResName GetResourceName (Constants.ZCZombie zombie){
		return (Constants.ZCResName)Enum.Parse (typeof(Constants.ZCResName), zombie.ToString ());
	}
}
