/*
 * Static class whose Init has an empty body, so calling it does nothing.
 */
using UnityEngine;

public static class StoreLocalInfo  {

	public static void Init(){
	}

}
