/*
 * Serializable set of string tokens, one per tracked event: launch, sale, sales count, signup,
 * spend count.
 */
using System;
using UnityEngine;

[Serializable]
public class AdjustProductConfig {

	public string app_launched = "token";
	public string sale = "token";
	public string sales_count = "token";
	public string signup = "token";
	public string spends_count_value = "token";
	
}
