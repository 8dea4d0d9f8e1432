/*
 * Image formats for gallery loading: PNG is 0, JPEG is 1.
 */
using UnityEngine;

public enum IOSGalleryLoadImageFormat : int 
{
	PNG   = 0,
	JPEG  = 1
}
