/// <summary>
/// Four values, NoBlur through Desaturate; NoBlur, zero, is the default.
/// </summary>
public enum BlurMode
{
	NoBlur,
	Normal,
	Dark,
	Desaturate
}
