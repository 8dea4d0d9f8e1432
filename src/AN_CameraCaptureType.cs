/// <summary>
/// Two camera capture choices, thumbnail (0) or full-size photo (1).
/// </summary>
public enum AN_CameraCaptureType {
	Thumbnail = 0,
	FullSizePhoto = 1 
}
