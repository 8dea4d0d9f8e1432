/// <summary>
/// Four button size options valued 0 to 3, standard being last.
/// </summary>
public enum AN_PlusBtnSize {
	SIZE_SMALL   = 0, 
	SIZE_MEDIUM  = 1, 
	SIZE_TALL    = 2, 
	SIZE_STANDARD = 3
}
