/*
 * Months with implicit values 0 to 11, so JANUARY is 0, not 1.
 */
using UnityEngine;

	public enum AndroidMonth {
		JANUARY,
		FEBRUARY,
		MARCH,
		APRIL,
		MAY,
		JUNE,
		JULY,
		AUGUST,
		SEPTEMBER,
		OCTOBER,
		NOVEMBER,
		DECEMBER,
	}
