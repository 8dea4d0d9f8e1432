/*
 * Two photo sizes, small (0) and normal (1).
 */
using UnityEngine;

public enum GK_PhotoSize {
	GKPhotoSizeSmall = 0,
	GKPhotoSizeNormal = 1
}
