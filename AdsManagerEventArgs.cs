/*
 * Carries which ad network raised an AdsManager interstitial event.
 */
using System;
using UnityEngine;


public class AdsManagerEventArgs : EventArgs 
{

	public enum AdsNetworks{
		ADMOB,
		CHARTBOOST
	}
	public AdsNetworks adsNetwork;
}
