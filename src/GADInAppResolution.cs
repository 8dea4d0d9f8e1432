/*
 * In-app purchase resolution codes with an explicit int base, 0 meaning success.
 */
using UnityEngine;

public enum GADInAppResolution : int {
	RESOLUTION_SUCCESS = 0,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3,
}
