/*
 * Dialog outcomes with implicit values from zero, YES 0 through CLOSED 5.
 */
using UnityEngine;


	public enum AndroidDialogResult {
		YES,
		NO,
		RATED,
		REMIND,
		DECLINED,
		CLOSED
	}
